// Part of the stand-in of the Unity engine: PlayerPrefs, kept in EngineHost.DataDir/playerprefs.txt (one
// "type<TAB>key<TAB>value" line each, with \\ \t \n \r escaped), written on every change so a restart keeps it.
// It is read again after EngineHost.Reset (the data folder may have changed).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// value: 'i', 'f' or 's' followed by the value as text (floats invariant, round-trip).
		static Dictionary<string, string> prefs;

		static PlayerPrefs() { EngineHost.Resetting += () => prefs = null; }

		static string FilePath => Path.Combine(EngineHost.DataDir, "playerprefs.txt");

		static Dictionary<string, string> Prefs
		{
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
						string[] p = line.Split('\t');
						if (p.Length == 3 && p[0].Length == 1) prefs[Unescape(p[1])] = p[0] + Unescape(p[2]);
					}
				return prefs;
			}
		}

		public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s" + (value ?? ""));
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			Get(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) =>
			Get(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, 's', out string v) ? v : defaultValue;
		public static bool HasKey(string key) => Prefs.ContainsKey(key ?? "");
		public static void DeleteKey(string key) { if (Prefs.Remove(key ?? "")) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Prefs) sb.Append(kv.Value[0]).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Substring(1))).Append('\n');
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp, FilePath, true);
		}

		static void Set(string key, string typed) { Prefs[key ?? ""] = typed; Save(); }
		// As in Unity, a key stored with another type reads as the default.
		static bool Get(string key, char type, out string value)
		{
			value = null;
			if (!Prefs.TryGetValue(key ?? "", out string t) || t[0] != type) return false;
			value = t.Substring(1);
			return true;
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
