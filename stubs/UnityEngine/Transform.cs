// Stand-in for Unity's Transform and RectTransform (engine stand-in: parent/children hierarchy, local and world position/rotation/scale; nothing is drawn).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		protected Transform() { }

		public virtual Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }

		public Vector3 position
		{
			get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
			set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentValue == null ? localRot : parentValue.rotation * localRot;
			set => localRot = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Scales multiply axis by axis and ignore parent rotation, so under a rotated, unevenly
		/// scaled parent this differs from Unity's lossyScale, which takes rotation into account.
		/// </summary>
		public Vector3 lossyScale => parentValue == null ? localScl : Vector3.Scale(parentValue.lossyScale, localScl);

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRot * Vector3.Scale(localScl, p);
			return parentValue == null ? v : parentValue.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (parentValue == null ? p : parentValue.InverseTransformPoint(p)) - localPosition;
			q = Quaternion.Inverse(localRot) * q;
			return new Vector3(Div(q.x, localScl.x), Div(q.y, localScl.y), Div(q.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		// ---- hierarchy ----
		public Transform parent { get => parentValue; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentValue) return;
			Reparent(p, worldPositionStays);
			if (!gameObject.isAsset) Engine.Refresh(gameObject);
		}

		internal void Reparent(Transform p, bool worldPositionStays)
		{
			for (Transform t = p; t != null; t = t.parentValue)
				if (t == this) throw new InvalidOperationException("can't make a transform a child of itself");
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentValue != null) parentValue.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this);
			else Engine.AddRoot(gameObject);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform is left where it is, whereas Unity reorders root objects too.
			if (parentValue == null) return;
			List<Transform> list = parentValue.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		// Finds a child by name, or by a path of names split by '/' (inactive children included).
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		// ---- used by the engine ----
		internal void CopyLocalFrom(Transform o) { localPos = o.localPos; localRot = o.localRot; localScl = o.localScl; }
		internal void AttachTo(Transform p) { parentValue = p; p.children.Add(this); }
		internal void ReplaceInHierarchy(Transform old)
		{
			CopyLocalFrom(old);
			parentValue = old.parentValue;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(old)] = this;
			foreach (Transform c in old.children) { c.parentValue = this; children.Add(c); }
			old.children.Clear();
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		// The stand-in has no layout: the anchored position is the local position's x and y.
		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		internal void CopyRectFrom(RectTransform o)
		{
			sizeDelta = o.sizeDelta; anchorMin = o.anchorMin; anchorMax = o.anchorMax; pivot = o.pivot;
			offsetMin = o.offsetMin; offsetMax = o.offsetMax;
		}
	}
}
