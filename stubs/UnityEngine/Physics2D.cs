// Stand-in for the Unity engine: a small 2D physics. Bodies move by their velocity; colliders are
// boxes (not turned) and circles around their position; layers collide unless told to ignore each
// other; OnTriggerEnter2D goes to both objects when two colliders begin to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
				return null;
			}
		}

		// Half extents of the bounding box, and whether the shape is a circle.
		internal virtual Vector2 Extents { get { return Vector2.zero; } }
		internal virtual bool IsCircle { get { return false; } }
		/// <summary>
		/// The shape is centred on the transform's position with no offset, unlike Unity colliders,
		/// whose offset shifts the shape.
		/// </summary>
		internal Vector2 Center { get { return transform.position; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Extents
		{
			get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2); }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool IsCircle { get { return true; } }
		internal override Vector2 Extents
		{
			get { Vector3 s = transform.lossyScale; float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); return new Vector2(r, r); }
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>
		/// Adds force times the frame time straight to velocity and ignores mass, unlike Unity,
		/// where this force mode divides the change by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force * Engine.FrameTime; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<int> ignored = new HashSet<int>();
		static HashSet<long> touching = new HashSet<long>();

		static int Pair(int a, int b) { return a < b ? a * 32 + b : b * 32 + a; }

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) ignored.Add(Pair(layer1, layer2)); else ignored.Remove(Pair(layer1, layer2));
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Component c in Engine.components)
				if (c is Collider2D col && Engine.Runs(col)) list.Add(col);
			return list;
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector2 ca = a.Center, cb = b.Center, ea = a.Extents, eb = b.Extents;
			if (a.IsCircle && b.IsCircle) {
				Vector2 d = ca - cb;
				return d.x * d.x + d.y * d.y <= (ea.x + eb.x) * (ea.x + eb.x);
			}
			if (a.IsCircle || b.IsCircle) {
				if (a.IsCircle) { Vector2 t = ca; ca = cb; cb = t; t = ea; ea = eb; eb = t; }
				float dx = cb.x - Mathf.Clamp(cb.x, ca.x - ea.x, ca.x + ea.x), dy = cb.y - Mathf.Clamp(cb.y, ca.y - ea.y, ca.y + ea.y);
				return dx * dx + dy * dy <= eb.x * eb.x;
			}
			return Mathf.Abs(ca.x - cb.x) <= ea.x + eb.x && Mathf.Abs(ca.y - cb.y) <= ea.y + eb.y;
		}

		internal static void Simulate(float deltaTime)
		{
			foreach (Component c in Engine.components.ToArray())
				if (c is Rigidbody2D body && !body.destroyed && body.gameObject.IsLive && body.gameObject.activeInHierarchy)
					body.transform.position += (Vector3)(body.velocity * deltaTime);

			List<Collider2D> list = Colliders();
			HashSet<long> now = new HashSet<long>();
			List<Collider2D[]> entered = new List<Collider2D[]>();
			for (int i = 0; i < list.Count; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					Collider2D a = list[i], b = list[j];
					// Any two overlapping colliders on different objects count, with no check for
					// triggers or bodies. Unity sends OnTriggerEnter2D only when one of the
					// colliders is a trigger and at least one has a Rigidbody2D.
					if (a.gameObject == b.gameObject || ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer)) || !Overlap(a, b)) continue;
					long key = (long)a.GetHashCode() << 32 | (uint)b.GetHashCode();
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(new[] { a, b });
				}
			}
			touching = now;
			foreach (Collider2D[] p in entered) {
				Engine.Send(p[0].gameObject, "OnTriggerEnter2D", p[1], false);
				Engine.Send(p[1].gameObject, "OnTriggerEnter2D", p[0], false);
			}
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }

		// The nearest collider on the ray within distance; a zero direction finds the collider at origin.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestDistance = float.PositiveInfinity;
			float len = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);
			Vector2 dir = len > 0 ? direction / len : Vector2.zero;
			foreach (Collider2D col in Colliders()) {
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				float t = Enter(col, origin, dir);
				if (t <= distance && t < bestDistance && (len > 0 || t == 0)) {
					bestDistance = t;
					best = new RaycastHit2D { collider = col, point = origin + dir * t, distance = t };
				}
			}
			return best;
		}

		// Distance along the ray to where it enters the shape (0 from inside); infinity for a miss.
		static float Enter(Collider2D col, Vector2 o, Vector2 d)
		{
			Vector2 c = col.Center, e = col.Extents;
			if (col.IsCircle) {
				Vector2 m = o - c;
				float b = m.x * d.x + m.y * d.y, cc = m.x * m.x + m.y * m.y - e.x * e.x;
				if (cc <= 0) return 0f;
				float disc = b * b - cc;
				if (b > 0 || disc < 0) return float.PositiveInfinity;
				return -b - Mathf.Sqrt(disc);
			}
			float tmin = 0f, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y }, ds = { d.x, d.y }, lo = { c.x - e.x, c.y - e.y }, hi = { c.x + e.x, c.y + e.y };
			for (int i = 0; i < 2; i++) {
				if (ds[i] == 0) {
					if (os[i] < lo[i] || os[i] > hi[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : float.PositiveInfinity;
		}
	}
}
