// Stands in for the Game Data Editor runtime (GameDataEditor.GDEDataManager): an item store with defaults and saved values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameDataEditor
{
	/// <summary>
	/// Items are key -> (field -> value text). Init reads the default items from Resources/&lt;file&gt;,
	/// then lays the saved values over them. Save writes every item's current values to a file in the
	/// data folder. Text format (defaults, saves and cloud strings alike):
	///   [itemKey]
	///   field=value
	/// Values escape '\' as "\\" and newlines as "\n"; lists are comma-joined; item fields hold the item's key.
	/// </summary>
	public static class GDEDataManager
	{
		const string SaveFile = "gde_saved.txt";
		const string BackupFile = "gde_saved_backup.txt";

		static Dictionary<string, Dictionary<string, string>> defaults = new Dictionary<string, Dictionary<string, string>>();
		static Dictionary<string, Dictionary<string, string>> items = new Dictionary<string, Dictionary<string, string>>();

		public static bool Init(string dataFilePath)
		{
			string text = ReadResource(dataFilePath);
			defaults = text == null ? new Dictionary<string, Dictionary<string, string>>() : Parse(text);
			string saved = File.Exists(SavePath(SaveFile)) ? File.ReadAllText(SavePath(SaveFile)) : "";
			LoadOverDefaults(saved);
			return text != null;
		}

		public static void Save()
		{
			WriteFile(SaveFile, GetSavedData());
		}

		public static void SaveBackup()
		{
			WriteFile(BackupFile, GetSavedData());
		}

		/// <summary>Deletes the saved values; every item goes back to its default.</summary>
		public static void ClearSaved()
		{
			string path = SavePath(SaveFile);
			if (File.Exists(path)) File.Delete(path);
			LoadOverDefaults("");
		}

		/// <summary>All items' current values as one string (the save file's text).</summary>
		public static string GetSavedData()
		{
			return Serialize(items);
		}

		/// <summary>Replaces the saved state with a string from GetSavedData ("" = nothing saved).</summary>
		public static void SaveByLeanCloudDData(string data)
		{
			if (data == null) data = "";
			WriteFile(SaveFile, data);
			LoadOverDefaults(data);
		}

		// ---- item access used by the generated GDE*Data classes ----

		/// <summary>Makes sure the item exists; an unknown key becomes a new empty item (all fields default).</summary>
		internal static void RegisterItem(string key)
		{
			if (!items.ContainsKey(key)) items[key] = new Dictionary<string, string>();
		}

		internal static string Get(string key, string field)
		{
			Dictionary<string, string> item;
			string value;
			if (items.TryGetValue(key, out item) && item.TryGetValue(field, out value)) return value;
			return null;
		}

		internal static void Set(string key, string field, string value)
		{
			RegisterItem(key);
			items[key][field] = value;
		}

		/// <summary>Puts one field back to the value the item has in the defaults file (or the type default).</summary>
		internal static void ResetToDefault(string key, string field)
		{
			Dictionary<string, string> def;
			string value;
			if (defaults.TryGetValue(key, out def) && def.TryGetValue(field, out value)) Set(key, field, value);
			else if (items.ContainsKey(key)) items[key].Remove(field);
		}

		/// <summary>Puts every field of the item back to its default values (an item not in the defaults file is dropped).</summary>
		internal static void ResetAll(string key)
		{
			Dictionary<string, string> def;
			if (defaults.TryGetValue(key, out def)) items[key] = new Dictionary<string, string>(def);
			else items.Remove(key);
		}

		// ---- files and text ----

		static void LoadOverDefaults(string saved)
		{
			items = new Dictionary<string, Dictionary<string, string>>();
			foreach (var pair in defaults) items[pair.Key] = new Dictionary<string, string>(pair.Value);
			foreach (var pair in Parse(saved))
			{
				RegisterItem(pair.Key);
				foreach (var field in pair.Value) items[pair.Key][field.Key] = field.Value;
			}
		}

		static string ReadResource(string name)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string path = Path.Combine(dir, name);
			if (File.Exists(path)) return File.ReadAllText(path);
			string folder = Path.GetDirectoryName(path);
			if (Directory.Exists(folder))
			{
				string[] found = Directory.GetFiles(folder, Path.GetFileName(name) + ".*");
				if (found.Length > 0) return File.ReadAllText(found[0]);
			}
			return null;
		}

		static string DataDir
		{
			get { return UnityEngine.Application.persistentDataPath; }
		}

		static string SavePath(string file)
		{
			return Path.Combine(DataDir, file);
		}

		static void WriteFile(string file, string text)
		{
			Directory.CreateDirectory(DataDir);
			File.WriteAllText(SavePath(file), text);
		}

		static Dictionary<string, Dictionary<string, string>> Parse(string text)
		{
			var result = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> current = null;
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.TrimEnd('\r');
				if (line.Length == 0 || line[0] == '#') continue;
				if (line[0] == '[' && line[line.Length - 1] == ']')
				{
					string key = line.Substring(1, line.Length - 2);
					if (!result.TryGetValue(key, out current))
					{
						current = new Dictionary<string, string>();
						result[key] = current;
					}
					continue;
				}
				int eq = line.IndexOf('=');
				if (current == null || eq < 0) continue;
				current[line.Substring(0, eq)] = Unescape(line.Substring(eq + 1));
			}
			return result;
		}

		static string Serialize(Dictionary<string, Dictionary<string, string>> data)
		{
			var sb = new StringBuilder();
			foreach (var item in data)
			{
				sb.Append('[').Append(item.Key).Append("]\n");
				foreach (var field in item.Value)
					sb.Append(field.Key).Append('=').Append(Escape(field.Value)).Append('\n');
			}
			return sb.ToString();
		}

		static string Escape(string value)
		{
			return (value ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		static string Unescape(string value)
		{
			if (value.IndexOf('\\') < 0) return value;
			var sb = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c == '\\' && i + 1 < value.Length)
				{
					char n = value[++i];
					sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
