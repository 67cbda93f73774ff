// Stand-in for the engine's scripting API: colliders with ray tests, rigidbodies, joints and Physics (ray queries and trigger messages over the scene's colliders, no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			return false;
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy || !Intersect(ray, out float d, out Vector3 n) || d > maxDistance)
				return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
			return true;
		}

		// Slab test of a ray against an axis-aligned box; a ray starting inside finds nothing.
		internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
		{
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z }, n = new float[3];
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				float a = (lo[i] - oa[i]) / da[i], b = (hi[i] - oa[i]) / da[i];
				if (a > b)
					(a, b) = (b, a);
				if (a > near)
				{
					near = a;
					axis = i;
				}
				far = Mathf.Min(far, b);
			}
			n[axis] = -Mathf.Sign(da[axis]);
			normal = new Vector3(n[0], n[1], n[2]);
			t = near;
			return near >= 0f && near <= far && !float.IsInfinity(near);
		}

		// The slab test of a box in the collider's own space.
		internal bool LocalSlab(Ray ray, Vector3 min, Vector3 max, out float distance, out Vector3 normal)
		{
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			bool hit = Slab(w2l.MultiplyPoint3x4(ray.origin), w2l.MultiplyVector(ray.direction), min, max, out distance, out normal);
			normal = transform.TransformDirection(normal);
			return hit;
		}

		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f))));
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return BoxBounds(transform, center, size); } }

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			return LocalSlab(ray, center - size * 0.5f, center + size * 0.5f, out distance, out normal);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2f); } }

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
			normal = (ray.GetPoint(distance) - c).normalized;
			return disc >= 0f && distance >= 0f;
		}
	}

	// The mesh's ray test is taken on its bounds.
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			if (sharedMesh == null)
				return base.Intersect(ray, out distance, out normal);
			return LocalSlab(ray, sharedMesh.bounds.min, sharedMesh.bounds.max, out distance, out normal);
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center;
		[NonSerialized] Vector3 m_velocity;

		public Vector3 velocity { get { return m_velocity; } }

		public override Bounds bounds { get { return BoxBounds(transform, center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); } }

		/// <summary>
		/// Tested as the world-aligned box from bounds, not as Unity's capsule, so a ray passing
		/// the rounded ends can still hit.
		/// </summary>
		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Bounds b = bounds;
			return Slab(ray.origin, ray.direction, b.min, b.max, out distance, out normal);
		}

		/// <summary>
		/// Moves the full motion with no sweep or sliding and always reports None, while Unity
		/// stops at colliders and sets flags for what it touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			m_velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 centerOfMass;
		[NonSerialized] internal Vector3 force, torque;

		/// <summary>
		/// The mode is ignored and the force only adds to an internal sum, while Unity scales it by
		/// mode and changes velocity at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			this.force += force;
		}

		/// <summary>
		/// The position is ignored, so no torque arises, while Unity adds torque from the offset to
		/// the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			this.force += force;
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			this.torque += torque;
		}

		/// <summary>
		/// Empty here, while Unity pushes the body away from the position with a strength that
		/// falls off over the radius.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
		}

		/// <summary>
		/// Angular velocity is ignored, while Unity adds the spin's share at that point.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Joint : Component
	{
		public Vector3 anchor;
	}

	public class CharacterJoint : Joint
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
		}

		// Every enabled collider on an active object in the mask, nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = -5)
		{
			// The sort by distance belongs to this stub, since Unity returns RaycastAll hits in no
			// set order.
			List<RaycastHit> hits = new List<RaycastHit>();
			Ray ray = new Ray(origin, direction);
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit hit, distance))
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		/// <summary>
		/// Empty here, so Step still sends trigger messages for the pair, while Unity stops the two
		/// from colliding or triggering.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
		}

		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		// Trigger messages between overlapping bounds, where one collider is a trigger and one side
		// moves (a rigidbody or a character controller on it or above it).
		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).enabled)
					all.Add((Collider)o);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((a.isTrigger || b.isTrigger) && (Moves(a) || Moves(b)) && Overlap(a.bounds, b.bounds))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in now)
				Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && pair.Key && pair.Value)
					Send(pair, "OnTriggerExit");
			touching = now;
		}

		internal static void Reset()
		{
			touching.Clear();
		}

		static bool Moves(Collider c)
		{
			if (c is CharacterController)
				return true;
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null)
					return true;
			return false;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		static void Send(KeyValuePair<Collider, Collider> pair, string message)
		{
			foreach (Component c in pair.Key.gameObject.GetComponents<MonoBehaviour>())
				if (pair.Key && pair.Value)
					Host.Message(c, message, pair.Value);
			foreach (Component c in pair.Value.gameObject.GetComponents<MonoBehaviour>())
				if (pair.Key && pair.Value)
					Host.Message(c, message, pair.Key);
		}
	}
}
