// The player's scene-building helpers: plain objects, components, and the generic filling of fields
// of plain engine types that a job only writes to (Text, Image, Transform, GameObject, ...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Builder
{
	static readonly BindingFlags Fields = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	// A new object under parent (or at the root), active or not.
	public static GameObject Object(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	// A new object holding component T.
	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Object(name, parent, active).AddComponent<T>();
	}

	// A blank sprite: the game's art is not here.
	public static Sprite Sprite(string name)
	{
		Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		sprite.name = name;
		return sprite;
	}

	// Fills and wires what was built, then activates the roots in order (Awake and OnEnable run then,
	// with the fields set, as when Unity loads a scene).
	public static void Activate(GameObject[] first, params GameObject[] rest)
	{
		GameObject[] roots = first.Concat(rest).ToArray();
		foreach (GameObject root in roots) Fill(root);
		Wire(roots);
		foreach (GameObject root in roots) root.SetActive(true);
	}

	// n objects holding component T (Transform: plain objects), named prefix0.., under parent.
	public static T[] Array<T>(int n, string prefix, Transform parent, bool active = true) where T : Component
	{
		T[] result = new T[n];
		for (int i = 0; i < n; i++)
		{
			GameObject go = Object(prefix + i, parent, active);
			result[i] = typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
		}
		return result;
	}

	// A scroll view with its content.
	public static ScrollRect Scroll(Transform parent)
	{
		ScrollRect scroll = Add<ScrollRect>("scrollRect", parent);
		scroll.content = Add<RectTransform>("content", scroll.transform);
		return scroll;
	}

	// The one component of type T under root, active or not (null if none).
	public static T Find<T>(GameObject root) where T : Component
	{
		return root.GetComponentInChildren<T>(true);
	}

	// A prefab: built as an asset (not in the scene, no lifecycle), filled like a scene object.
	// The game instantiates it.
	public static Transform Prefab(System.Func<GameObject> build)
	{
		GameObject prefab = Engine.BuildAsset(() => { GameObject go = build(); Fill(go); return go; });
		return prefab.transform;
	}

	// Is this field one the scene fills with a blank object?
	static bool IsPlain(FieldInfo f)
	{
		if (f.IsStatic || f.IsInitOnly) return false;
		if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
		if (f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) return false;
		System.Type t = f.FieldType;
		return t == typeof(GameObject) || t == typeof(Transform) || t == typeof(RectTransform)
			|| (typeof(Component).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !t.IsAbstract);
	}

	// Fills every empty field of plain engine type on every component under root with a blank child
	// named after the field (a Text, Image, Button, ... of its type); arrays and prefabs are left.
	public static void Fill(GameObject root)
	{
		foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true).ToList())
		{
			if (c == null || c.GetType().Assembly == typeof(Text).Assembly) continue;
			for (System.Type type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (!f.IsStatic && !f.IsInitOnly && f.FieldType == typeof(Sprite) && value == null) { f.SetValue(c, Sprite(f.Name)); continue; }
					if (!f.IsStatic && !f.IsInitOnly && f.FieldType == typeof(Sprite[]) && (value == null || ((Sprite[])value).Length == 0))
					{
						f.SetValue(c, Enumerable.Range(0, 40).Select(i => Sprite(f.Name + i)).ToArray());
						continue;
					}
					if (value == null && !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
						&& (f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))))
					{
						// Unity's serialisation gives a list or array field an empty one.
						f.SetValue(c, f.FieldType.IsArray ? System.Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
						continue;
					}
					if (!IsPlain(f)) continue;
					if (value is UnityEngine.Object o && o != null) continue;
					GameObject child = Object(f.Name, c.transform);
					if (f.FieldType == typeof(GameObject)) f.SetValue(c, child);
					else if (f.FieldType == typeof(Transform) || f.FieldType == typeof(RectTransform)) f.SetValue(c, child.transform);
					else f.SetValue(c, child.AddComponent(f.FieldType));
				}
			}
		}
	}

	// Points every empty field typed as one of the game's components at the one component of that type
	// under the roots, so that each panel is the same object wherever it is referenced.
	public static void Wire(params GameObject[] roots)
	{
		List<MonoBehaviour> all = roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).ToList();
		foreach (MonoBehaviour c in all)
		{
			for (System.Type type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (f.IsStatic || !typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) continue;
					if (f.FieldType.Assembly == typeof(Text).Assembly) continue;
					if (f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) continue;
					object value = f.GetValue(c);
					if (value is UnityEngine.Object o && o != null) continue;
					List<MonoBehaviour> matches = all.Where(m => f.FieldType.IsInstanceOfType(m) && m != c).ToList();
					if (matches.Count == 1) f.SetValue(c, matches[0]);
				}
			}
		}
	}
}
