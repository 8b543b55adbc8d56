// Stands in for the Game Data Editor base of generated item classes (GameDataEditor.IGDEData): typed field access to the store.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameDataEditor
{
	/// <summary>
	/// One item of the store, found by key. Scalars are read from and written to the store on every
	/// get/set, so every object made for the same key sees the same values. Lists are held by the
	/// object and written to the store by SetList (the generated Set_&lt;list&gt;()).
	/// </summary>
	public abstract class IGDEData
	{
		protected string _key;

		public string Key { get { return _key; } }

		protected IGDEData(string key)
		{
			_key = key;
			GDEDataManager.RegisterItem(key);
		}

		public void ResetAll()
		{
			GDEDataManager.ResetAll(_key);
		}

		protected void ResetField(string field)
		{
			GDEDataManager.ResetToDefault(_key, field);
		}

		protected int GetInt(string field)
		{
			int value;
			int.TryParse(GDEDataManager.Get(_key, field), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		protected void SetInt(string field, int value)
		{
			GDEDataManager.Set(_key, field, value.ToString(CultureInfo.InvariantCulture));
		}

		protected bool GetBool(string field)
		{
			return GDEDataManager.Get(_key, field) == "true";
		}

		protected void SetBool(string field, bool value)
		{
			GDEDataManager.Set(_key, field, value ? "true" : "false");
		}

		protected string GetString(string field)
		{
			return GDEDataManager.Get(_key, field) ?? "";
		}

		protected void SetString(string field, string value)
		{
			GDEDataManager.Set(_key, field, value ?? "");
		}

		/// <summary>An item field holds the other item's key; empty means none (null).</summary>
		protected T GetItem<T>(string field, Func<string, T> make) where T : IGDEData
		{
			string key = GDEDataManager.Get(_key, field);
			return string.IsNullOrEmpty(key) ? null : make(key);
		}

		protected void SetItem(string field, IGDEData value)
		{
			GDEDataManager.Set(_key, field, value == null ? "" : value.Key);
		}

		/// <summary>Puts an item field back to its default and resets that item too.</summary>
		protected void ResetItem<T>(string field, Func<string, T> make) where T : IGDEData
		{
			ResetField(field);
			T item = GetItem(field, make);
			if (item != null) item.ResetAll();
		}

		protected List<int> GetIntList(string field, ref List<int> held)
		{
			if (held == null)
			{
				held = new List<int>();
				foreach (string part in Split(field))
				{
					int value;
					int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
					held.Add(value);
				}
			}
			return held;
		}

		protected void SetIntList(string field, List<int> list)
		{
			var parts = new List<string>();
			if (list != null) foreach (int value in list) parts.Add(value.ToString(CultureInfo.InvariantCulture));
			GDEDataManager.Set(_key, field, string.Join(",", parts.ToArray()));
		}

		/// <summary>A list of items is stored as their keys, comma-joined.</summary>
		protected List<T> GetList<T>(string field, ref List<T> held, Func<string, T> make) where T : IGDEData
		{
			if (held == null)
			{
				held = new List<T>();
				foreach (string key in Split(field)) held.Add(make(key));
			}
			return held;
		}

		protected void SetList<T>(string field, List<T> list) where T : IGDEData
		{
			var parts = new List<string>();
			if (list != null) foreach (T item in list) parts.Add(item == null ? "" : item.Key);
			GDEDataManager.Set(_key, field, string.Join(",", parts.ToArray()));
		}

		string[] Split(string field)
		{
			string text = GDEDataManager.Get(_key, field);
			return string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
		}
	}
}
