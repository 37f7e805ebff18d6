// Part of the stand-in of the Unity engine: UnityEngine.SceneManagement (scenes load at the end of the frame).
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name { get { return sceneName; } }
		public int buildIndex { get { return sceneName == null ? -1 : EngineHost.SceneNames.IndexOf(sceneName); } }
		public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName; }
		public static bool operator !=(Scene a, Scene b) { return a.sceneName != b.sceneName; }
		public override bool Equals(object other) { return other is Scene s && s == this; }
		public override int GetHashCode() { return sceneName == null ? 0 : sceneName.GetHashCode(); }
	}

	public static class SceneManager
	{
		static Scene active = new Scene("");
		static string pending;
		static LoadSceneMode pendingMode;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			// With an empty SceneNames list, any scene name is accepted, while Unity rejects a
			// scene that is not in the build settings.
			if (EngineHost.SceneNames.Count > 0 && !EngineHost.SceneNames.Contains(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			pending = sceneName;
			pendingMode = mode;
		}
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.SceneNames.Count)
				Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
			else LoadScene(EngineHost.SceneNames[sceneBuildIndex], mode);
		}
		// End of frame: drop the old scene's objects, make the new one active, let the host build it.
		internal static void ApplyPendingLoad()
		{
			if (pending == null) return;
			string name = pending;
			LoadSceneMode mode = pendingMode;
			pending = null;
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in EngineHost.AllObjects())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad && !go.isAsset) EngineHost.DestroyNow(go);
				active = new Scene(name);
			}
			// No scene content is loaded here: after the old roots are destroyed, nothing new
			// exists unless a sceneLoaded handler creates it, while Unity has already created the
			// scene's saved objects before raising this event.
			sceneLoaded?.Invoke(new Scene(name), mode);
		}

		internal static void Reset() { active = new Scene(""); pending = null; sceneLoaded = null; }
	}
}
