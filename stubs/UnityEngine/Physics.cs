// Stand-in for the Unity engine: colliders, rigidbodies and the physics queries over collider bounds (no simulation).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } }
		/// <summary>
		/// Only int to LayerMask converts here; Unity also converts a LayerMask back to int
		/// implicitly.
		/// </summary>
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
	}

	public struct RaycastHit
	{
		internal Collider m_collider;
		internal Vector3 m_point;
		internal float m_distance;
		public Collider collider { get { return m_collider; } }
		/// <summary>
		/// Gives the collider's own transform, unlike Unity, which gives the transform of the hit
		/// Rigidbody when there is one.
		/// </summary>
		public Transform transform { get { return Object.IsNull(m_collider) ? null : m_collider.transform; } }
		public Vector3 point { get { return m_point; } }
	}

	public class Collision
	{
		internal Collider m_collider;
		public GameObject gameObject { get { return m_collider.gameObject; } }
	}

	public class Collider : Component
	{
		internal bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger;
		// The object's position and scale with the collider's size or radius.
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		public Bounds bounds
		{
			get
			{
				Bounds b = LocalBox();
				Transform t = transform;
				Vector3 s = t.lossyScale;
				s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				// Rotation is ignored here, so the box stays the local box moved and scaled,
				// unlike Unity's bounds, which enclose the rotated collider.
				return new Bounds(t.TransformPoint(b.center), Vector3.Scale(b.size, s));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>
		/// The capsule is kept as its enclosing box; Unity tests the capsule itself.
		/// </summary>
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// No simulation: the force only changes the velocity the body holds.
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Time.fixedDeltaTime; }
	}

	public static class Physics
	{
		static readonly HashSet<long> s_ignored = new HashSet<long>();
		static Dictionary<long, bool> s_contacts = new Dictionary<long, bool>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		internal static void Clear() { s_ignored.Clear(); s_contacts.Clear(); s_pairs.Clear(); }

		static long Key(Collider a, Collider b)
		{
			int x = a.m_id, y = b.m_id;
			if (x > y) { int t = x; x = y; y = t; }
			return ((long)x << 32) | (uint)y;
		}

		static List<Collider> Colliders(int layerMask)
		{
			var list = new List<Collider>();
			foreach (GameObject go in World.s_objects)
			{
				if (go.m_destroyed || go.m_asset || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					Collider col = c as Collider;
					if (col != null && !col.m_destroyed && col.m_enabled) list.Add(col);
				}
			}
			return list;
		}

		// The sphere swept along the ray: each collider's bounds grown by the radius, tested with the ray.
		static RaycastHit[] Cast(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask, bool firstOnly)
		{
			Ray ray = new Ray(origin, direction);
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				if (radius > 0f) b.Expand(radius * 2f);
				float d;
				if (!b.IntersectRay(ray, out d) || d > distance) continue;
				// As Unity: a single cast does not see a collider it starts inside; SphereCastAll reports it at distance 0.
				if (firstOnly && b.Contains(origin)) continue;
				RaycastHit h = new RaycastHit();
				h.m_collider = c; h.m_distance = d;
				h.m_point = radius > 0f ? c.bounds.ClosestPoint(ray.GetPoint(d)) : ray.GetPoint(d);
				hits.Add(h);
			}
			if (firstOnly) hits.Sort((x, y) => x.m_distance.CompareTo(y.m_distance));
			return hits.ToArray();
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = Cast(origin, radius, direction, distance, layerMask, true);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask) { return Cast(origin, radius, direction, distance, layerMask, false); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var list = new List<Collider>();
			foreach (Collider c in Colliders(layerMask)) if (c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
			return list.ToArray();
		}

		// Once a frame: the overlaps of colliders where one side has a Rigidbody or CharacterController give
		// OnTriggerEnter/Stay/Exit (if either is a trigger) or OnCollisionEnter/Stay to both objects.
		internal static void Step()
		{
			List<Collider> all = Colliders(-1);
			var now = new Dictionary<long, bool>();
			if (all.Count > 1)
			{
				var bounds = new Bounds[all.Count];
				var bodies = new List<int>();
				for (int i = 0; i < all.Count; i++)
				{
					bounds[i] = all[i].bounds;
					if (all[i] is CharacterController || !Object.IsNull(all[i].GetComponentInParent<Rigidbody>())) bodies.Add(i);
				}
				foreach (int i in bodies)
				{
					for (int j = 0; j < all.Count; j++)
					{
						if (j == i || ReferenceEquals(all[i].m_gameObject, all[j].m_gameObject)) continue;
						if (!bounds[i].Intersects(bounds[j])) continue;
						long k = Key(all[i], all[j]);
						if (now.ContainsKey(k) || s_ignored.Contains(k)) continue;
						now[k] = all[i].isTrigger || all[j].isTrigger;
						s_pairs[k] = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					}
				}
			}
			foreach (var e in now)
			{
				var p = s_pairs[e.Key];
				bool stay = s_contacts.ContainsKey(e.Key);
				Notify(p.Key, p.Value, e.Value, stay ? 1 : 0);
			}
			foreach (var e in s_contacts)
			{
				if (now.ContainsKey(e.Key)) continue;
				var p = s_pairs[e.Key];
				s_pairs.Remove(e.Key);
				Notify(p.Key, p.Value, e.Value, 2);
			}
			s_contacts = now;
		}

		static void Notify(Collider a, Collider b, bool trigger, int phase)
		{
			if (trigger)
			{
				string name = phase == 0 ? "OnTriggerEnter" : phase == 1 ? "OnTriggerStay" : "OnTriggerExit";
				Tell(a, name, b); Tell(b, name, a);
			}
			else if (phase < 2)
			{
				string name = phase == 0 ? "OnCollisionEnter" : "OnCollisionStay";
				Tell(a, name, new Collision { m_collider = b }); Tell(b, name, new Collision { m_collider = a });
			}
		}

		static void Tell(Collider self, string name, object arg)
		{
			if (self.m_destroyed || self.m_gameObject.m_destroyed || !self.m_gameObject.activeInHierarchy) return;
			foreach (Component c in self.m_gameObject.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// Disabled behaviours are skipped here; Unity sends collision events to disabled
				// MonoBehaviours too.
				if (mb == null || mb.m_destroyed || !mb.m_enabled || !mb.HookSet.HasPhysics) continue;
				MethodInfo m = Reflect.Hook(mb.GetType(), name);
				if (m == null) continue;
				object r = Reflect.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is System.Collections.IEnumerator) Coroutines.Start(mb, (System.Collections.IEnumerator)r, null);
			}
		}
	}
}
