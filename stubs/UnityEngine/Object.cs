// Stand-in for Unity's UnityEngine.Object (engine stand-in: name, destroyed-is-null comparison, Instantiate copying a GameObject tree, Destroy, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed;
		int id = ++nextId;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value ?? ""; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : (o == null && IsNull(this));
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// ---- Instantiate ----
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);

		// Copies the tree, places it (under parent / at position), then runs Awake/OnEnable if it is active.
		static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position = null, Quaternion? rotation = null)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object plain = (Object)original.MemberwiseClone();
				plain.destroyed = false;
				plain.id = ++nextId;
				plain.name = original.name + "(Clone)";
				return plain;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			}
			if (parent != null) copy.transform.Reparent(parent, worldPositionStays);
			else Engine.AddRoot(copy);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Engine.Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = GameObject.CreateSilent(source.name, source.transform.GetType());
			go.activeSelfValue = source.activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.CopyLocalFrom(st);
			if (parent != null) t.AttachTo(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
				go.Attach(nc);
				map[c] = nc;
			}
			for (int i = 0; i < st.childCount; i++) CopyTree(st.GetChild(i).gameObject, t, map);
			return go;
		}

		// Copies every instance field (public or private, not readonly or [NonSerialized]) declared below
		// the engine's own base classes: object references into the copied tree are re-pointed (also the
		// targets of delegates), lists/arrays are copied shallowly, [Serializable] classes and UnityEvents
		// are copied field by field; other reference types (Dictionary, ...) keep the copy's own initial
		// value, as Unity does for data it does not serialize.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is RectTransform rf) ((RectTransform)to).CopyRectFrom(rf);
			for (Type type = from.GetType(); type != null && !Engine.IsEngineBase(type); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields without SerializeField are copied too in this stub, while
					// Unity's Instantiate leaves such fields at the copy's initial value.
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					object v = f.GetValue(from);
					if (CopyValue(v, f.FieldType, map, 0, out object nv)) f.SetValue(to, nv);
				}
			}
		}

		static bool CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null) return true;
			if (v is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return true;
			// Delegates are copied with their targets re-pointed here; Unity does not serialize
			// delegate fields, so in Unity the clone keeps its own initial value.
			if (v is Delegate d) { result = RemapDelegate(d, map); return true; }
			if (depth > 8) return true;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1, out object e); na.SetValue(e, i); }
				result = na;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { CopyValue(e, null, map, depth + 1, out object ne); nl.Add(ne); }
				result = nl;
				return true;
			}
			if (t.IsSerializable && t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			if (t.IsSerializable || IsUnityEvent(t))
			{
				object copy;
				try { copy = Activator.CreateInstance(t, true); }
				catch (MissingMethodException) { copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t); }
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out object nv)) f.SetValue(copy, nv);
					}
				}
				result = copy;
				return true;
			}
			return false;
		}

		// UnityEvents are serialized by Unity (their listeners set in the editor are copied).
		static bool IsUnityEvent(Type t)
		{
			for (; t != null; t = t.BaseType) if (t.Namespace == "UnityEngine.Events") return true;
			return false;
		}

		static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				Delegate np = part;
				if (part.Target is Object target && map.TryGetValue(target, out Object m))
					np = Delegate.CreateDelegate(part.GetType(), m, part.Method);
				result = Delegate.Combine(result, np);
			}
			return result;
		}

		// ---- Destroy ----
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// A child passes the flag to its root here, while Unity warns that DontDestroyOnLoad
			// works only for root objects.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- Find ----
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type, false)) return o;
			return null;
		}
	}
}
