// Stand-in for Unity's 2D physics and Camera (engine stand-in: colliders are axis-aligned boxes; ray casts are point tests; triggers fire on overlap; the camera maps screen to world 1:1).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal static bool Any;
		public Collider2D() { Any = true; }
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.zero);
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
		internal bool Live => enabled && gameObjectValue != null && gameObjectValue.IsLive;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation is ignored, so a turned box keeps upright bounds, whereas Unity's
				// bounds enclose the rotated shape.
				return new Bounds(transform.position + (Vector3)offset, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public float distance { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		static List<Collider2D> Colliders()
		{
			var l = new List<Collider2D>();
			foreach (Object o in Engine.FindAll(typeof(Collider2D), false)) if (((Collider2D)o).Live) l.Add((Collider2D)o);
			return l;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}

		// Marches along the ray in small steps (a zero direction tests the origin point only);
		// among colliders hit at the same spot the last in the hierarchy (drawn on top) comes first.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit2D>();
			var seen = new HashSet<Collider2D>();
			List<Collider2D> cols = Colliders();
			Vector2 dir = direction.normalized;
			// Rays end at 1000 units and hits are found in 0.05 steps, so a hit's point and
			// distance can pass the edge by up to a step; Unity has no such cap and hits the exact
			// edge.
			float max = dir == Vector2.zero ? 0f : Mathf.Min(distance, 1000f);
			for (float d = 0; d <= max; d += 0.05f)
			{
				Vector2 p = origin + dir * d;
				for (int i = cols.Count - 1; i >= 0; i--)
				{
					Collider2D c = cols[i];
					if (seen.Contains(c) || ((1 << c.gameObject.layer) & layerMask) == 0 || !c.OverlapPoint(p)) continue;
					seen.Add(c);
					hits.Add(new RaycastHit2D { collider = c, point = p, distance = d });
				}
				if (max == 0f) break;
			}
			return hits.ToArray();
		}

		// Sends OnTriggerEnter2D/OnTriggerExit2D when a trigger collider starts/stops overlapping another.
		internal static void CheckTriggers()
		{
			// No Rigidbody2D is needed and OnTriggerStay2D is never sent, unlike Unity.
			if (!Collider2D.Any) return;
			List<Collider2D> cols = Colliders();
			if (cols.Count < 2 && touching.Count == 0) return;
			var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
						now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
				}
			foreach (var p in now)
				if (!touching.Contains(p))
				{
					Engine.Send(p.Key.gameObject, "OnTriggerEnter2D", p.Value);
					Engine.Send(p.Value.gameObject, "OnTriggerEnter2D", p.Key);
				}
			foreach (var p in touching)
				if (!now.Contains(p) && p.Key && p.Value)
				{
					Engine.Send(p.Key.gameObject, "OnTriggerExit2D", p.Value);
					Engine.Send(p.Value.gameObject, "OnTriggerExit2D", p.Key);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public enum CameraClearFlags { Skybox = 1, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		/// <summary>
		/// With no camera tagged MainCamera, the first enabled camera is returned, where Unity
		/// gives null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Object o in Engine.FindAll(typeof(Camera), false))
				{
					Camera c = (Camera)o;
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (any == null) any = c;
				}
				return any;
			}
		}

		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = p };
	}
}
