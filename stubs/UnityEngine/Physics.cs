// Stand-in for the physics of the Unity engine's API (UnityEngine): bodies, box and sphere colliders, contacts and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 angularVelocity;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// The force is added as if the body's mass were 1, since this stub has no mass, while
		/// Unity divides the force by the mass; AddTorque below likewise ignores the inertia
		/// tensor.
		/// </summary>
		public void AddForce (Vector3 force)
		{
			if (!isKinematic)
				velocity += force * Time.fixedDeltaTime;
		}

		public void AddTorque (Vector3 torque)
		{
			if (!isKinematic)
				angularVelocity += torque * Time.fixedDeltaTime;
		}

		internal void Integrate (float dt)
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += Physics.gravity * dt;
			for (int i = 0; i < 3; i++)
				if (((int)constraints & (2 << i)) != 0)
					velocity [i] = 0;
			transform.position += velocity * dt;
			// Any frozen rotation axis stops all rotation here, where Unity freezes only the
			// chosen axes.
			if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis (angularVelocity.magnitude * Mathf.Rad2Deg * dt, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.gameObject.GetComponent<Rigidbody> ();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		// The box in world space, as centre and half extents of its axis-aligned bounds.
		internal virtual void Bounds (out Vector3 c, out Vector3 e)
		{
			c = transform.TransformPoint (Center);
			Vector3 h = Vector3.Scale (Size, transform.lossyScale) * 0.5f;
			Quaternion q = transform.rotation;
			Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
			e = new Vector3 (
				Mathf.Abs (ax.x * h.x) + Mathf.Abs (ay.x * h.y) + Mathf.Abs (az.x * h.z),
				Mathf.Abs (ax.y * h.x) + Mathf.Abs (ay.y * h.y) + Mathf.Abs (az.y * h.z),
				Mathf.Abs (ax.z * h.x) + Mathf.Abs (ay.z * h.y) + Mathf.Abs (az.z * h.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return Vector3.one * radius * 2; } }

		/// <summary>
		/// The radius is not scaled by the transform here or in Depth, while Unity scales a
		/// sphere's radius by the largest component of its lossy scale.
		/// </summary>
		internal override void Bounds (out Vector3 c, out Vector3 e)
		{
			c = transform.TransformPoint (center);
			e = Vector3.one * radius;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		const int DefaultRaycastLayers = ~4;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static List<Collider> Colliders ()
		{
			var list = new List<Collider> ();
			foreach (GameObject go in GameObject.Live ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled)
							list.Add ((Collider)c);
			return list;
		}

		/// <summary>
		/// Layers never filter contacts in this stub, while Unity skips pairs whose layers are set
		/// not to collide.
		/// </summary>
		internal static void Simulate (float dt)
		{
			foreach (GameObject go in GameObject.Live ())
				if (go.activeInHierarchy) {
					Rigidbody r = go.GetComponent<Rigidbody> ();
					if (r != null)
						r.Integrate (dt);
				}
			var boxes = Colliders ().Select (c => {
				Vector3 ce, e;
				c.Bounds (out ce, out e);
				return new { c, min = ce - e, max = ce + e };
			}).OrderBy (b => b.min.z).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count && boxes [j].min.z <= boxes [i].max.z; j++) {
					var a = boxes [i];
					var b = boxes [j];
					if (a.c.gameObject == b.c.gameObject || a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y)
						continue;
					SphereCollider sphere = a.c as SphereCollider ?? b.c as SphereCollider;
					Vector3 n = Vector3.zero;
					float depth = sphere == null ? 0 : Depth (sphere, sphere == a.c ? b.c : a.c, out n);
					if (sphere != null && depth <= 0)
						continue;
					Rigidbody ra = a.c.attachedRigidbody, rb = b.c.attachedRigidbody;
					bool trigger = a.c.isTrigger || b.c.isTrigger;
					bool moving = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
					if ((ra == null && rb == null) || ra == rb || !(trigger || moving))
						continue;
					var key = a.c.GetHashCode () < b.c.GetHashCode () ? (a.c, b.c) : (b.c, a.c);
					now.Add (key);
					if (!touching.Contains (key))
						Contact (a.c, b.c, trigger);
					if (!trigger && sphere != null)
						PushOut (sphere == a.c ? rb : ra, n, depth);
					else if (!trigger)
						Separate (ra, a.min, a.max, rb, b.min, b.max);
				}
			touching = now;
		}

		// How far a box reaches into a sphere: the box's reach along the line n from the sphere's
		// centre to the box's, less the distance left beyond the radius.
		static float Depth (SphereCollider s, Collider box, out Vector3 n)
		{
			Vector3 d = box.transform.TransformPoint (box.Center) - s.transform.TransformPoint (s.center);
			n = d.normalized;
			Vector3 h = Vector3.Scale (box.Size, box.transform.lossyScale) * 0.5f;
			Quaternion q = box.transform.rotation;
			float reach = Mathf.Abs (Vector3.Dot (q * Vector3.right, n)) * h.x + Mathf.Abs (Vector3.Dot (q * Vector3.up, n)) * h.y + Mathf.Abs (Vector3.Dot (q * Vector3.forward, n)) * h.z;
			return s.radius + reach - d.magnitude;
		}

		// A moving body that sinks into a sphere is pushed out along the line from its centre; it
		// loses its speed into the sphere, and some of its speed along the surface.
		static void PushOut (Rigidbody body, Vector3 n, float depth)
		{
			if (body == null || body.isKinematic)
				return;
			body.transform.position += n * depth;
			float away = Vector3.Dot (body.velocity, n);
			body.velocity = (body.velocity - n * away) * 0.9f + n * Mathf.Max (away, 0);
		}

		// A moving body is pushed out of a box it sinks into, along the axis of least overlap; it
		// loses its speed into that box, and some of its speed along it.
		static void Separate (Rigidbody ra, Vector3 amin, Vector3 amax, Rigidbody rb, Vector3 bmin, Vector3 bmax)
		{
			bool aMoves = ra != null && !ra.isKinematic, bMoves = rb != null && !rb.isKinematic;
			if (aMoves == bMoves)
				return;
			Rigidbody body = aMoves ? ra : rb;
			int axis = 0;
			float depth = float.MaxValue, sign = 1;
			for (int i = 0; i < 3; i++) {
				float overlap = Mathf.Min (amax [i], bmax [i]) - Mathf.Max (amin [i], bmin [i]);
				if (overlap < depth) {
					depth = overlap;
					axis = i;
					sign = (amin [i] + amax [i]) - (bmin [i] + bmax [i]) >= 0 ? 1 : -1;
				}
			}
			if (!aMoves)
				sign = -sign;
			Vector3 push = Vector3.zero;
			push [axis] = sign * depth;
			body.transform.position += push;
			Vector3 v = body.velocity * 0.9f;
			v [axis] = body.velocity [axis] * sign < 0 ? 0 : body.velocity [axis];
			body.velocity = v;
		}

		/// <summary>
		/// Only the enter messages are sent here; Unity also sends stay and exit messages, such as
		/// OnTriggerExit and OnCollisionExit.
		/// </summary>
		static void Contact (Collider a, Collider b, bool trigger)
		{
			foreach (var pair in new [] { new [] { a, b }, new [] { b, a } })
				foreach (Component c in pair [0].gameObject.components.ToArray ())
					if (pair [0].enabled && !pair [1].destroyed && pair [1].enabled) {
						if (trigger)
							StandIn.Call (c, "OnTriggerEnter", new object[] { pair [1] });
						else
							StandIn.Call (c, "OnCollisionEnter", new object[] { new Collision { collider = pair [1] } });
					}
		}

		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) { return Raycast (ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast (ray.origin, ray.direction, out hit, maxDistance, layerMask); }

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit ();
			direction = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				// The ray in the box's own axes; as in the engine, a ray that starts inside a box does not hit it.
				Quaternion back = Quaternion.Inverse (c.transform.rotation);
				// Every collider is treated as a box, so a sphere is hit on its cube of side twice
				// the radius, unlike Unity, which tests the sphere itself.
				Vector3 e = Vector3.Scale (c.Size, c.transform.lossyScale) * 0.5f;
				Vector3 o = back * (origin - c.transform.TransformPoint (c.Center)), dir = back * direction;
				e = new Vector3 (Mathf.Abs (e.x), Mathf.Abs (e.y), Mathf.Abs (e.z));
				if (Mathf.Abs (o.x) <= e.x && Mathf.Abs (o.y) <= e.y && Mathf.Abs (o.z) <= e.z)
					continue;
				float near = 0, far = best;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					float oi = o [i], d = dir [i];
					if (Mathf.Abs (d) < 1e-8f) {
						miss = Mathf.Abs (oi) > e [i];
						continue;
					}
					float t1 = (-e [i] - oi) / d, t2 = (e [i] - oi) / d;
					near = Mathf.Max (near, Mathf.Min (t1, t2));
					far = Mathf.Min (far, Mathf.Max (t1, t2));
					miss = near > far;
				}
				if (!miss && near <= best) {
					best = near;
					found = true;
					hit = new RaycastHit { collider = c, distance = near, point = origin + direction * near };
				}
			}
			return found;
		}
	}
}
