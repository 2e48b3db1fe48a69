// Stand-in for Unity's UnityEngine.PlayerPrefs: int/string values kept in the text file PLAYERPREFS_FILE (default ./playerprefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// One line per key: kind (i, s), tab, key, tab, value; newlines in strings escaped.
		static Dictionary<string, (char kind, string value)> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, (char kind, string value)> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, (char kind, string value)>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t', 3);
						if (p.Length == 3) values[Unescape(p[1])] = (p[0][0], Unescape(p[2]));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, char kind, string value) { Values[key] = (kind, value); Write(); }
		static string Get(string key, char kind)
		{
			return Values.TryGetValue(key, out var v) && v.kind == kind ? v.value : null;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		/// <summary>Every change is written at once, so Save has nothing left to write.</summary>
		public static void Save() { }

		static void Write()
		{
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Value.kind + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.value));
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(FilePath, lines);
		}

		/// <summary>Forget the cache; the file is read again on next use.</summary>
		internal static void Reset() { values = null; }
	}
}
