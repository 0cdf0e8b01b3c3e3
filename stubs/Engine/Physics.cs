// Stand-in for the game engine (UnityEngine): plain physics. Rigidbodies move by velocity with
// gravity; colliders are boxes in the x/y plane (depth is ignored, as in this side-view game);
// overlapping boxes send OnTriggerEnter/Stay or OnCollisionEnter, and a solid contact pushes the
// moving body out and stops its velocity into the other box. Raycast and SphereCastAll test the
// boxes on a layer mask; the layer-name table holds the names src/ looks up, at LayerType's numbers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		internal bool _sleeping;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			_sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			// Mass and inertia are not used, so Force adds torque as Acceleration does and Impulse
			// adds it as VelocityChange does. Unity scales Force and Impulse torque by the inertia
			// tensor.
			angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque : torque * Time.fixedDeltaTime;
		}
		public void Sleep() { _sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { _sleeping = false; }
	}

	public class Collider : Component
	{
		internal bool _enabled = true;
		public bool isTrigger;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		/// <summary>
		/// Only a Rigidbody on this collider's own object is found. Unity also returns one on a
		/// parent.
		/// </summary>
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

		// The box in local space, before scale.
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		/// <summary>
		/// This box ignores rotation, while Unity's bounds enclose the rotated collider.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 size = Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(LocalCenter), size);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class LayerMask
	{
		private static readonly string[] _names = new string[32];

		static LayerMask()
		{
			_names[10] = "GroundCollision";
			_names[29] = "hud";
			_names[31] = "NoVisual";
		}

		/// <summary>
		/// Built-in names such as "Default" are not in the table and give -1 here, while Unity
		/// gives 0 for "Default".
		/// </summary>
		public static int NameToLayer(string name) { return Array.IndexOf(_names, name); }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		private static readonly HashSet<long> _ignored = new HashSet<long>();
		private static HashSet<long> _contacts = new HashSet<long>();

		private static long PairKey(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) ^ (uint)y : (y << 32) ^ (uint)x;
		}

		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) _ignored.Add(PairKey(a, b));
			else _ignored.Remove(PairKey(a, b));
		}

		private static bool Live(Component c)
		{
			return c != null && !c.gameObject._isAsset && c.gameObject.active;
		}

		private static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) if (c.enabled) list.Add(c);
			return list;
		}

		internal static void Simulate(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				if (body.isKinematic || body._sleeping || dt <= 0f) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
				if (body.angularVelocity.sqrMagnitude > 0f) body.transform.Rotate(body.angularVelocity * Mathf.Rad2Deg * dt, Space.World);
			}
			List<Collider> colliders = Colliders();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null) continue;
					// Layer 31 (LayerType.NO_COLLISION, where the game puts its buttons) meets nothing.
					if (a.gameObject.layer == 31 || b.gameObject.layer == 31) continue;
					long key = PairKey(a, b);
					if (_ignored.Contains(key) || !Overlap(a.bounds, b.bounds)) continue;
					now.Add(key);
					bool trigger = a.isTrigger || b.isTrigger;
					bool entered = !_contacts.Contains(key);
					if (!trigger) Separate(a, b);
					// OnCollisionStay, OnCollisionExit and OnTriggerExit are never sent here,
					// unlike in Unity.
					if (trigger) SendPair(a, b, entered ? "OnTriggerEnter" : "OnTriggerStay", true);
					else if (entered) SendPair(a, b, "OnCollisionEnter", false);
				}
			}
			_contacts = now;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
		}

		private static void SendPair(Collider a, Collider b, string message, bool trigger)
		{
			Deliver(a, b, message, trigger);
			if (Live(a) && Live(b)) Deliver(b, a, message, trigger);
		}

		private static void Deliver(Collider to, Collider other, string message, bool trigger)
		{
			object arg = other;
			if (!trigger) arg = new Collision { collider = other };
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Pushes the moving body out of the other box along the shallower axis.
		private static void Separate(Collider a, Collider b)
		{
			Rigidbody mover = a.attachedRigidbody != null && !a.attachedRigidbody.isKinematic ? a.attachedRigidbody : b.attachedRigidbody;
			if (mover == null || mover.isKinematic) return;
			Collider self = mover == a.attachedRigidbody ? a : b;
			Collider other = self == a ? b : a;
			Bounds s = self.bounds, o = other.bounds;
			float dx = s.center.x < o.center.x ? o.min.x - s.max.x : o.max.x - s.min.x;
			float dy = s.center.y < o.center.y ? o.min.y - s.max.y : o.max.y - s.min.y;
			Vector3 v = mover.velocity;
			if (Math.Abs(dx) < Math.Abs(dy))
			{
				mover.transform.position += new Vector3(dx, 0f, 0f);
				if (v.x * dx < 0f) v.x = 0f;
			}
			else
			{
				mover.transform.position += new Vector3(0f, dy, 0f);
				if (v.y * dy < 0f) v.y = 0f;
			}
			mover.velocity = v;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				// Triggers are always skipped here, while Unity's Raycast hits triggers by
				// default.
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.isTrigger) continue;
				if (Cast(origin, direction, c, 0f, distance, out h) && (!found || h.distance < hit.distance))
				{
					hit = h;
					found = true;
				}
			}
			return found;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance)
		{
			int layerMask = DefaultRaycastLayers;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Cast(origin, direction, c, radius, distance, out h)) hits.Add(h);
			}
			return hits.ToArray();
		}

		// A ray (grown by radius) against a collider's box in the x/y plane, by slabs.
		private static bool Cast(Vector3 origin, Vector3 direction, Collider c, float radius, float distance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			Bounds b = c.bounds;
			float tMin = 0f, tMax = distance;
			int axisHit = -1;
			float sign = 0f;
			for (int axis = 0; axis < 2; axis++)
			{
				float lo = b.min[axis] - radius, hi = b.max[axis] + radius;
				if (Math.Abs(d[axis]) < 1e-6f)
				{
					if (origin[axis] < lo || origin[axis] > hi) return false;
					continue;
				}
				float t1 = (lo - origin[axis]) / d[axis], t2 = (hi - origin[axis]) / d[axis];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tMin) { tMin = t1; axisHit = axis; sign = s; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			hit.collider = c;
			hit.distance = tMin;
			// For a sphere cast this point is the sphere's centre, not the surface point Unity
			// gives. A ray starting inside a box hits it at distance 0 here, where Unity's Raycast
			// reports nothing.
			hit.point = origin + d * tMin;
			Vector3 n = Vector3.zero;
			if (axisHit >= 0) n[axisHit] = sign;
			else n = -d;
			hit.normal = n;
			return true;
		}
	}
}
