// Each test plays the game through the host (example/) as a player would: its own GAME_DATA_DIR, a fresh engine,
// the game's static fields back to their first values, and the game opened on its main menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	static readonly Dictionary<FieldInfo, object> firstValues = Snapshot();
	protected readonly string DataDir = Directory.CreateTempSubdirectory("game-test-").FullName;

	protected Play() : this(RuntimePlatform.Android) { }

	protected Play(RuntimePlatform platform)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Open(platform);
	}

	/// Quits and opens the game again on the same device (the saved data stays).
	protected void Restart(RuntimePlatform platform = RuntimePlatform.Android) { Open(platform); }

	void Open(RuntimePlatform platform)
	{
		EngineHost.Reset();
		EngineHost.Echo = false;
		UnityEngine.Random.InitState(1);	// repeatable runs
		foreach (var f in firstValues) f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value);
		Program.Start(platform);
	}

	/// Starts the host program itself with these options (README), on this test's device, plays the commands: what it printed.
	protected string[] Host(string options, params string[] commands)
	{
		var start = new ProcessStartInfo(Path.ChangeExtension(typeof(Program).Assembly.Location, null), options) { RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process host = Process.Start(start);
		foreach (string c in commands) host.StandardInput.WriteLine(c);
		host.StandardInput.Close();
		string printed = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return printed.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	/// Plays host commands, as the README lists them.
	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Program.Command(c), "not a command: " + c);
	}

	protected void Frames(int n) { Program.Frames(n); }
	protected void Until(Func<bool> done, int frames) { for (int i = 0; i < frames && !done(); i++) Frames(1); }

	/// The lines the host's `screen` prints.
	protected static string[] Screen()
	{
		TextWriter shown = Console.Out;
		var lines = new StringWriter();
		Console.SetOut(lines);
		try { Program.Command("screen"); } finally { Console.SetOut(shown); }
		return lines.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}
	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	protected static List<string> Texts => EngineHost.UITexts();
	protected static bool Logged(string part) => EngineHost.Log.Any(l => l.Contains(part));
	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	static Dictionary<FieldInfo, object> Snapshot()
	{
		var values = new Dictionary<FieldInfo, object>();
		foreach (Type t in typeof(InGameController).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
				{
					object v = f.GetValue(null);
					values[f] = v is Array a ? a.Clone() : v;
				}
		return values;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
