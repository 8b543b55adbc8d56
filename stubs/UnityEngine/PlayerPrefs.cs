// Stand-in for Unity's PlayerPrefs (engine stand-in: kept in a file under Application.persistentDataPath, written on every change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

		/// <summary>
		/// This stub has no GetFloat or SetFloat, which Unity has; a float read from the file is
		/// kept, but GetInt and GetString give the default for it.
		/// </summary>
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static void DeleteAll() { Values.Clear(); Save(); }

		static void Set(string key, object value) { Values[key] = value; Save(); }

		// One entry a line: type letter, key, value, tab-separated, with \\ \t \n \r escaped.
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var e in Values)
			{
				string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
				string text = e.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : e.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)e.Value;
				sb.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), text = Unescape(p[2]);
				if (p[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[key] = text;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
