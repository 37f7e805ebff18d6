// Part of the stand-in of the Unity engine: Time, Debug, Application, SystemLanguage, Screen, SystemInfo, Resources.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		internal static float unscaledTime;
				/// <summary>
				/// This counts only the frame steps given to Advance, without timeScale, whereas
				/// Unity's value is wall-clock time.
				/// </summary>
				public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Advance(float dt)
		{
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset()
		{
			time = deltaTime = unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(Str(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: " + Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + Str(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Error: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }

		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
		static void Write(string line)
		{
			EngineHost.Log.Add(line);
			if (EngineHost.Echo) Console.WriteLine(line);
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }
		public static bool isEditor { get { var p = platform; return p == RuntimePlatform.WindowsEditor || p == RuntimePlatform.OSXEditor || p == RuntimePlatform.LinuxEditor; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string version { get { return "1.0"; } }
		public static void Quit() { Debug.Log("Application.Quit"); EngineHost.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		[Obsolete] public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		[Obsolete] public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
		[Obsolete] public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		[Obsolete] public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280x720 here, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		[Obsolete] public static bool lockCursor { get; set; }
	}

	public static class SystemInfo
	{
		static string id, idDir;
		public static string deviceUniqueIdentifier
		{
			get
			{
				// The identifier here is a random GUID kept in device-id.txt in the host's data
				// folder and re-read when that folder changes, whereas Unity gets it from the
				// device.
				if (id == null || idDir != EngineHost.DataDir)
				{
					idDir = EngineHost.DataDir;
					string file = Path.Combine(idDir, "device-id.txt");
					id = File.Exists(file) ? File.ReadAllText(file).Trim() : null;
					if (string.IsNullOrEmpty(id)) { id = Guid.NewGuid().ToString("N"); File.WriteAllText(file, id); }
				}
				return id;
			}
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Every load gives null here, whereas Unity returns the asset at that path under a
		/// Resources folder.
		/// </summary>
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static T Load<T>(string path) where T : Object { return null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
