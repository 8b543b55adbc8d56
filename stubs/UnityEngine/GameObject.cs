// Stand-in for Unity's GameObject (engine stand-in: name, active state honouring parents, tag/layer, components, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		internal bool keepOnLoad;
		Transform transformValue;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			Type tt = Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t)) ? typeof(RectTransform) : typeof(Transform);
			Init(name, tt);
			Engine.AddRoot(this);
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		GameObject(bool silent) { }

		// A GameObject made outside the scene bookkeeping (used while copying a tree).
		internal static GameObject CreateSilent(string name, Type transformType)
		{
			GameObject go = new GameObject(true);
			go.Init(name, transformType);
			return go;
		}

		void Init(string n, Type transformType)
		{
			name = n;
			isAsset = Engine.AssetMode;
			transformValue = (Transform)Activator.CreateInstance(transformType, true);
			Attach(transformValue);
		}

		internal void Attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
			if (c is MonoBehaviour mb && !isAsset) Engine.Register(mb);
		}

		// Swaps a plain Transform for a RectTransform, keeping place, parent and children.
		internal void UseRectTransform()
		{
			if (transformValue is RectTransform) return;
			Transform old = transformValue;
			RectTransform rt = new RectTransform();
			rt.gameObjectValue = this;
			rt.ReplaceInHierarchy(old);
			components[components.IndexOf(old)] = rt;
			transformValue = rt;
			old.destroyed = true;
		}

		public Transform transform => transformValue;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, while Unity reports an error for a value outside 0 to
		/// 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformValue; t != null; t = t.parentValue)
					if (!t.gameObject.activeSelfValue) return false;
				return true;
			}
		}
		[Obsolete("use activeSelf/SetActive")]
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		internal bool IsLive => !destroyed && !isAsset && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Engine.Refresh(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (typeof(RectTransform).IsAssignableFrom(type)) { UseRectTransform(); return transformValue; }
			if (typeof(Transform).IsAssignableFrom(type)) return transformValue;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && !isAsset) Engine.Refresh(mb);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { var l = new List<T>(); Collect(this, typeof(T), l); return l.ToArray(); }

		static void Collect<T>(GameObject go, Type type, List<T> into)
		{
			foreach (Component c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var l = new List<Component>();
			Walk(this, type, includeInactive, l, true);
			return l.Count > 0 ? l[0] : null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Walk(this, typeof(T), includeInactive, l, false);
			return l.ToArray();
		}

		static bool Walk<T>(GameObject go, Type type, bool includeInactive, List<T> into, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy) return false;
			foreach (Component c in go.components.ToArray())
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) { into.Add((T)(object)c); if (firstOnly) return true; }
			}
			Transform t = go.transformValue;
			for (int i = 0; i < t.childCount; i++)
				if (Walk(t.GetChild(i).gameObject, type, includeInactive, into, firstOnly) && firstOnly) return true;
			return false;
		}

		public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
		/// <summary>
		/// Components on inactive objects in the parent chain are returned here as well, while
		/// Unity's form without includeInactive skips them.
		/// </summary>
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transformValue; t != null; t = t.parentValue)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		// ---- messages ----
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string method, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool any = Engine.Send(go, method, arg);
			Transform t = go.transformValue;
			for (int i = 0; i < t.childCount; i++) any |= Broadcast(t.GetChild(i).gameObject, method, arg);
			return any;
		}

		// ---- find ----
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			var l = new List<GameObject>();
			foreach (Object o in Engine.FindAll(typeof(GameObject), false)) if (((GameObject)o).tag == tag) l.Add((GameObject)o);
			return l.ToArray();
		}
	}
}
