// Part of the stand-in of the Unity engine: EngineHost, the host's side of the engine (frame loop, life cycle, object registry).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
		static List<Action> later = new List<Action>();
		[ThreadStatic] internal static GameObject creatingFor;

		// ---- host-facing ----
		public static List<string> Log { get; } = new List<string>();
		public static bool Echo = true;
		public static event Action Resetting;
		/// Scene names by build index (SceneManager.LoadScene(int), Scene.buildIndex).
		public static List<string> SceneNames { get; } = new List<string>();
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		/// The device's language (Application.systemLanguage).
		public static SystemLanguage Language = SystemLanguage.English;
		public static bool QuitRequested;

		static string dataDir;
		public static string DataDir
		{
			get
			{
				if (dataDir == null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fps-game-data");
					Directory.CreateDirectory(dir);
					dataDir = dir;
				}
				return dataDir;
			}
		}

		public static void Later(Action a) { later.Add(a); }

		/// Makes a root object a prefab asset: never active, not found, kept across scene loads; Instantiate makes live copies.
		public static GameObject Prefab(GameObject root)
		{
			root.isAsset = true;
			SyncTree(root);
			return root;
		}

		/// Runs one frame of dt seconds.
		public static void Step(float dt)
		{
			Time.Advance(dt);
			Input.NewFrame();

			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now)
				try { a(); } catch (Exception e) { Debug.LogException(e); }

			RunStarts();
			// FixedUpdate, the physics step and WaitForFixedUpdate coroutines run exactly once per
			// Step, using the frame's deltaTime. Unity runs them zero or more times per frame at
			// its fixed time step.
			ForEachLive("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Coroutines.Run(1);

			RunStarts();
			ForEachLive("Update");
			Invokes.Run();
			Coroutines.Run(0);
			ForEachLive("LateUpdate");

			GUI.BeginFrame();
			ForEachLive("OnGUI");
			GUI.EndFrame();

			Coroutines.Run(2);
			foreach (var d in pendingDestroys.ToArray())
				if (d.due <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.obj); }
			SceneManager.ApplyPendingLoad();
		}

		/// Destroys every object, clears timers, coroutines, queues and the Log, sets Time back to 0, raises Resetting.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			pendingDestroys.Clear();
			later.Clear();
			Coroutines.running.Clear();
			Invokes.Clear();
			Time.Reset();
			SceneManager.Reset();
			QuitRequested = false;
			Platform = RuntimePlatform.Android;
			Language = SystemLanguage.English;
			dataDir = null;
			Log.Clear();
			Resetting?.Invoke();
		}

		// ---- registry and life cycle ----
		internal static GameObject[] AllObjects() { return objects.ToArray(); }
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static Component CreateComponent(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: '" + type.Name + "' is not a component type");
			GameObject before = creatingFor;
			creatingFor = go;
			try
			{
				var c = (Component)Activator.CreateInstance(type, true);
				go.components.Add(c);
				return c;
			}
			finally { creatingFor = before; }
		}

		// Brings every component of go and its children in line with their active state (Awake, OnEnable, OnDisable).
		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) SyncComponent(c);
			if (!go.activeInHierarchy) Coroutines.StopOn(go);
			foreach (Transform child in go.transform) SyncTree(child.gameObject);
		}

		internal static void SyncComponent(Component c)
		{
			if (c.destroyed) return;
			GameObject go = c.gameObject;
			if (go.activeInHierarchy)
			{
				if (!c.awoken) { c.awoken = true; Messages.Life(c, "Awake"); }
				if (c.IsEnabled && !c.enableCalled && go.activeInHierarchy && !c.destroyed) { c.enableCalled = true; Messages.Life(c, "OnEnable"); }
			}
			if (c.enableCalled && (!c.IsEnabled || !go.activeInHierarchy)) { c.enableCalled = false; Messages.Life(c, "OnDisable"); }
		}

		static List<Component> Live()
		{
			var live = new List<Component>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy) live.AddRange(go.components);
			return live;
		}

		static void ForEachLive(string message)
		{
			foreach (Component c in Live())
				if (c.started && c.enableCalled && !c.destroyed) Messages.Life(c, message);
		}

		static void RunStarts()
		{
			foreach (Component c in Live())
				if (!c.started && c.enableCalled && !c.destroyed) { c.started = true; Messages.Life(c, "Start"); }
		}

		internal static void QueueDestroy(Object obj, float due) { pendingDestroys.Add((obj, due)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Disable(go);
				Finish(go);
				go.transform.SetParentSilently(null);
			}
			else if (obj is Component c)
			{
				if (c.enableCalled) { c.enableCalled = false; Messages.Life(c, "OnDisable"); }
				FinishComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.enableCalled) { c.enableCalled = false; Messages.Life(c, "OnDisable"); }
			foreach (Transform child in go.transform) Disable(child.gameObject);
		}

		static void Finish(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) FinishComponent(c);
			foreach (Transform child in go.transform) Finish(child.gameObject);
			Coroutines.StopOn(go);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void FinishComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken) Messages.Life(c, "OnDestroy");
			if (c is MonoBehaviour mb) { Coroutines.Stop(mb, x => true); Invokes.Cancel(mb, null); }
			c.destroyed = true;
		}
	}
}
