// Stand-in for the LeanCloud service: a small local store that keeps the saved objects (class, id, times, fields) in a file
// under Application.persistentDataPath and answers queries from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace LeanCloud
{
	public static class LeanCloudStore
	{
		class Record
		{
			public string className, objectId;
			public long created, updated;
			public Dictionary<string, object> fields = new Dictionary<string, object>();
		}

		static readonly object gate = new object();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "leancloud.txt"); }
		}

		internal static void Save(AVObject obj)
		{
			lock (gate)
			{
				List<Record> records = Load();
				DateTime now = DateTime.UtcNow;
				Record r = obj.ObjectId == null ? null : records.Find(x => x.objectId == obj.ObjectId && x.className == obj.ClassName);
				if (r == null)
				{
					// The id is made here from a new GUID cut to 24 characters; with the LeanCloud
					// service the server would assign it on the first save.
					r = new Record { className = obj.ClassName, objectId = obj.ObjectId ?? Guid.NewGuid().ToString("N").Substring(0, 24), created = now.Ticks };
					records.Add(r);
				}
				foreach (KeyValuePair<string, object> f in obj.fields)
					r.fields[f.Key] = f.Value;
				r.updated = now.Ticks;
				Write(records);
				obj.ObjectId = r.objectId;
				// CreatedAt and UpdatedAt come from this machine's clock, not from a server
				// response as they would with LeanCloud.
				obj.CreatedAt = new DateTime(r.created, DateTimeKind.Utc).ToLocalTime();
				obj.UpdatedAt = now.ToLocalTime();
			}
		}

		// Fresh copies of the objects of that class whose fields equal every condition, as a server would send them.
		internal static List<AVObject> Find(string className, IDictionary<string, object> condition)
		{
			lock (gate)
			{
				List<AVObject> found = new List<AVObject>();
				foreach (Record r in Load())
				{
					if (r.className != className)
						continue;
					bool match = true;
					foreach (KeyValuePair<string, object> c in condition)
					{
						object v;
						if (!r.fields.TryGetValue(c.Key, out v) || !SameValue(v, c.Value))
							match = false;
					}
					if (!match)
						continue;
					AVObject obj = className == "_User" ? new AVUser() : new AVObject(className);
					foreach (KeyValuePair<string, object> f in r.fields)
						obj.fields[f.Key] = f.Value;
					obj.ObjectId = r.objectId;
					obj.CreatedAt = new DateTime(r.created, DateTimeKind.Utc).ToLocalTime();
					obj.UpdatedAt = new DateTime(r.updated, DateTimeKind.Utc).ToLocalTime();
					found.Add(obj);
				}
				return found;
			}
		}

		static bool SameValue(object a, object b)
		{
			if (a == null || b == null)
				return a == b;
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		static bool IsNumber(object o)
		{
			return o is int || o is long || o is double || o is float;
		}

		// File format, one line each: "object\t<class>\t<id>\t<created ticks>\t<updated ticks>", then its fields as
		// "field\t<key>\t<type s|i|l|d|b|n>\t<value>", with \ tab and new lines escaped.
		static List<Record> Load()
		{
			List<Record> records = new List<Record>();
			if (!File.Exists(FilePath))
				return records;
			Record current = null;
			foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p[0] == "object" && p.Length == 5)
				{
					current = new Record { className = Unescape(p[1]), objectId = Unescape(p[2]), created = long.Parse(p[3]), updated = long.Parse(p[4]) };
					records.Add(current);
				}
				else if (p[0] == "field" && p.Length == 4 && current != null)
					current.fields[Unescape(p[1])] = Parse(p[2], Unescape(p[3]));
			}
			return records;
		}

		static void Write(List<Record> records)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Record r in records)
			{
				sb.Append("object\t").Append(Escape(r.className)).Append('\t').Append(Escape(r.objectId)).Append('\t')
					.Append(r.created).Append('\t').Append(r.updated).Append('\n');
				foreach (KeyValuePair<string, object> f in r.fields)
					sb.Append("field\t").Append(Escape(f.Key)).Append('\t').Append(TypeTag(f.Value)).Append('\t')
						.Append(Escape(f.Value == null ? "" : Convert.ToString(f.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		static string TypeTag(object v)
		{
			if (v == null) return "n";
			if (v is int) return "i";
			if (v is long) return "l";
			if (v is double || v is float) return "d";
			if (v is bool) return "b";
			return "s";
		}

		static object Parse(string tag, string s)
		{
			switch (tag)
			{
				case "n": return null;
				case "i": return int.Parse(s, CultureInfo.InvariantCulture);
				case "l": return long.Parse(s, CultureInfo.InvariantCulture);
				case "d": return double.Parse(s, CultureInfo.InvariantCulture);
				case "b": return bool.Parse(s);
				default: return s;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
