// Stand-in for Unity's PlayerPrefs: a key=value text file (--prefs), read at start, written on Save() and at the
// end of the run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		internal static void Reset() { s_values.Clear(); }

		// reads the --prefs file (missing file: empty prefs)
		public static void LoadFile(string path)
		{
			s_values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i <= 0 || line.StartsWith("#")) continue;
				s_values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static void Save()
		{
			var path = Host.PrefsFile;
			// With no prefs file set, Save writes nothing, so every value set during the run is
			// lost when it ends, whereas Unity keeps PlayerPrefs on disk between runs.
			if (string.IsNullOrEmpty(path)) return;
			var dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, s_values.OrderBy(k => k.Key, StringComparer.Ordinal).Select(k => Escape(k.Key) + "=" + Escape(k.Value)));
		}

		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void SetInt(string key, int value) { s_values[key] = value.ToString(Inv); }
		public static void SetFloat(string key, float value) { s_values[key] = value.ToString("R", Inv); }
		public static void SetString(string key, string value) { s_values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i; float f;
			if (!s_values.TryGetValue(key, out v)) return defaultValue;
			if (int.TryParse(v, NumberStyles.Integer, Inv, out i)) return i;
			return float.TryParse(v, NumberStyles.Float, Inv, out f) ? (int)f : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v; float f;
			return s_values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, Inv, out f) ? f : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return s_values.TryGetValue(key, out v) ? v : defaultValue; }

		// the raw stored text of a key (the input file's `prefs KEY`), null when unset
		internal static string Raw(string key) { string v; return s_values.TryGetValue(key, out v) ? v : null; }
	}
}
