// Stand-in for Unity 4's physics: box colliders scaled by their transform, raycasts along the
// camera's view, OverlapSphere, triggers and a simple Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		internal virtual bool Bounds (out Vector3 min, out Vector3 max) { min = max = transform.position; return true; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override bool Bounds (out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3 (Math.Abs (s.x * size.x), Math.Abs (s.y * size.y), Math.Abs (s.z * size.z)) * 0.5f;
			Vector3 c = transform.position;
			min = c - half;
			max = c + half;
			return true;
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		internal Vector3 velocity;

		public void AddForce (Vector3 force, ForceMode mode)
		{
			// The mode and the mass are ignored and the force is added straight to the velocity,
			// whereas Unity scales it by mass and time step depending on the ForceMode.
			velocity = velocity + force;
		}

		internal void Step (float dt)
		{
			if (isKinematic || constraints == RigidbodyConstraints.FreezeAll) {
				velocity = Vector3.zero;
				return;
			}
			if (useGravity) {
				velocity = velocity + new Vector3 (0, -9.81f * dt, 0);
			}
			transform.position = transform.position + velocity * dt;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static IEnumerable<Collider> Colliders ()
		{
			foreach (GameObject go in World.Objects ()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.destroyed) {
						yield return col;
					}
				}
			}
		}

		// The game looks along z, so a ray hits a box whose x,y extent holds the ray's point.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit ();
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				Vector3 min, max;
				c.Bounds (out min, out max);
				// This is not a true ray intersection: the hit distance is only the z gap to the
				// box's near face, whereas Unity intersects the ray with the collider's shape.
				float d = Math.Max (0f, (min.z - ray.origin.z) * Math.Sign (ray.direction.z == 0 ? 1 : ray.direction.z));
				if (ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.y >= min.y && ray.origin.y <= max.y
					&& d <= distance && d < best) {
					best = d;
					hit.collider = c;
					hit.distance = d;
				}
			}
			return hit.collider != null;
		}
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) { return Raycast (ray, out hit, distance, DefaultRaycastLayers); }

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider> ();
			foreach (Collider c in Colliders ()) {
				Vector3 min, max;
				c.Bounds (out min, out max);
				float dx = Math.Max (Math.Max (min.x - position.x, 0), position.x - max.x);
				float dy = Math.Max (Math.Max (min.y - position.y, 0), position.y - max.y);
				// Only x and y are measured and the layer is not checked, whereas Unity uses the
				// full 3D distance.
				if (dx * dx + dy * dy <= radius * radius) {
					found.Add (c);
				}
			}
			return found.ToArray ();
		}

		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		// OnTriggerEnter goes to both objects when two boxes begin to overlap and one is a trigger.
		internal static void Step (float dt)
		{
			foreach (GameObject go in World.Objects ()) {
				Rigidbody rb = go.activeInHierarchy ? go.rigidbody : null;
				if (rb != null) {
					rb.Step (dt);
				}
			}
			List<Collider> all = new List<Collider> (Colliders ());
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) {
						continue;
					}
					Vector3 amin, amax, bmin, bmax;
					a.Bounds (out amin, out amax);
					b.Bounds (out bmin, out bmax);
					// Overlap is tested on x and y only, no Rigidbody is required, and no
					// OnTriggerStay or OnTriggerExit is sent, all of which differ from Unity.
					if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y) {
						Tuple<Collider, Collider> pair = Tuple.Create (a, b);
						now.Add (pair);
						if (!touching.Contains (pair)) {
							World.Message (a.gameObject, "OnTriggerEnter", b);
							World.Message (b.gameObject, "OnTriggerEnter", a);
						}
					}
				}
			}
			touching.Clear ();
			touching.UnionWith (now);
		}
	}
}
