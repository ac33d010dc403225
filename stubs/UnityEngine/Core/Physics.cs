// Stand-in for Unity's physics queries and bodies: colliders are boxes around their shape (world-space bounds of
// the collider's local box through its Transform; spheres tested as spheres); Physics.Raycast/Linecast/
// CheckSphere/OverlapSphere/SphereCastAll test the enabled colliders of active objects. No forces, no simulation:
// Rigidbody and CharacterController moves set the Transform directly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return m_gameObject == null ? null : GetComponentInParent<Rigidbody>(); } }
		// the collider's shape as a box in its object's local space
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds
		{
			get
			{
				// The box is computed even when the collider is disabled or its object is
				// inactive. Unity gives an empty bounding box in those cases.
				var lb = LocalBox; var t = transform;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					var c = lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					var w = t.TransformPoint(c);
					min = Vector3.Min(min, w); max = Vector3.Max(max, w);
				}
				var b = new Bounds(); b.SetMinMax(min, max); return b;
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		internal bool Live { get { return m_enabled && !m_destroyed && m_gameObject != null && !m_gameObject.m_isAsset && m_gameObject.activeInHierarchy; } }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return Physics.Hit(this, ray.origin, ray.direction.normalized, maxDistance, 0f, ref hitInfo);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		internal override Bounds LocalBox { get { return new Bounds(center, Vector3.one * (2f * radius)); } }
		internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Bounds LocalBox
		{
			get
			{
				var s = Vector3.one * (2f * radius);
				float h = Mathf.Max(height, 2f * radius);
				if (direction == 0) s.x = h; else if (direction == 1) s.y = h; else s.z = h;
				return new Bounds(center, s);
			}
		}
	}

	/// <summary>
	/// A MeshCollider here has no mesh, so it is tested as the base class's unit box around its
	/// object's origin. Unity tests against the assigned mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public Vector3 velocity { get; private set; }
		internal override Bounds LocalBox { get { return new Bounds(center, new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius)); } }
		public CollisionFlags Move(Vector3 motion)
		{
			// a downward move stops on the top of a solid collider below (the ground); no other collision
			if (motion.y < 0f) motion.y = Mathf.Max(motion.y, -Physics.DropToGround(this, -motion.y));
			transform.position += motion;
			float dt = Time.deltaTime;
			velocity = dt > 0f ? motion / dt : Vector3.zero;
			// The result is always None, even after the move stopped on the ground. Unity sets
			// Below, Sides or Above for the contacts the move made.
			return CollisionFlags.None;
		}
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		// no forces in the stand-in: a force is ignored
		public void AddForce(Vector3 force) { }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class Collision
	{
		readonly Collider m_collider;
		internal Collision(Collider other) { m_collider = other; }
		public Collider collider { get { return m_collider; } }
		public GameObject gameObject { get { return m_collider == null ? null : m_collider.gameObject; } }
		public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }
		public Rigidbody rigidbody { get { return m_collider == null ? null : m_collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
		// Unity's built-in layers and the project's named ones (Player 8, Hero 9, Enemy 10 as xmProjectile's masks say; Ground 11)
		static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Hero", "Enemy", "Ground" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(Names, layerName) is int i && i >= 0 && layerName != "" ? i : -1; }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~4;
		const int AllLayers = -1;

		// how far a controller may fall (at most `distance`) before its bottom meets a solid collider of another object
		internal static float DropToGround(CharacterController cc, float distance)
		{
			var b = cc.bounds;
			var o = new Vector3(b.center.x, b.min.y + 0.01f, b.center.z);
			foreach (var c in Colliders(AllLayers))
			{
				var h = default(RaycastHit);
				if (c.gameObject != cc.gameObject && !c.isTrigger && Hit(c, o, Vector3.down, distance + 0.01f, 0f, ref h))
					distance = Mathf.Max(0f, h.distance - 0.01f);
			}
			return distance;
		}

		static IEnumerable<Collider> Colliders(int mask)
		{
			foreach (var g in Host.SceneObjects())
			{
				if (!g.activeInHierarchy || (mask & (1 << g.layer)) == 0) continue;
				foreach (var c in g.m_components)
					if (c is Collider col && col.Live) yield return col;
			}
		}

		// ray against one collider (its box, or its sphere), grown by `radius` for sphere casts
		internal static bool Hit(Collider c, Vector3 o, Vector3 d, float maxDistance, float radius, ref RaycastHit hit)
		{
			float t; Vector3 n;
			if (c is SphereCollider sc)
			{
				var center = sc.transform.TransformPoint(sc.center);
				float r = sc.WorldRadius + radius;
				var oc = o - center;
				float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r;
				if (cc > 0f && b > 0f) return false;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				// From inside the sphere (cc <= 0), t clamps to 0, so the ray hits at its own
				// origin. Unity's raycasts report no hit on a collider that holds their origin.
				t = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
				n = (o + d * t - center).normalized;
			}
			else
			{
				var bb = c.bounds;
				// Expand adds 2*radius to the size, which moves each face out by radius. The
				// corners stay square, so a sphere cast can hit near a box corner that Unity's
				// true sweep of the sphere would pass by.
				bb.Expand(2f * radius);
				Vector3 min = bb.min, max = bb.max;
				float tmin = 0f, tmax = float.MaxValue; int axis = -1; float sign = 0f;
				for (int i = 0; i < 3; i++)
				{
					float oi = o[i], di = d[i];
					if (Mathf.Abs(di) < 1e-8f) { if (oi < min[i] || oi > max[i]) return false; continue; }
					float t1 = (min[i] - oi) / di, t2 = (max[i] - oi) / di;
					float s = -1f;
					if (t1 > t2) { var x = t1; t1 = t2; t2 = x; s = 1f; }
					if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) return false;
				}
				// A ray starting inside the box keeps tmin at 0 and axis at -1, so it hits at
				// distance 0 with a zero normal. Unity skips a collider that contains the ray's
				// origin.
				t = tmin;
				n = Vector3.zero;
				if (axis >= 0) n[axis] = sign;
			}
			if (t > maxDistance) return false;
			hit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = c };
			return true;
		}

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int mask, float radius)
		{
			var d = direction.normalized;
			var l = new List<RaycastHit>();
			if (d == Vector3.zero) return l;
			foreach (var c in Colliders(mask))
			{
				var h = default(RaycastHit);
				if (Hit(c, origin, d, maxDistance, radius, ref h)) l.Add(h);
			}
			return l.OrderBy(h => h.distance).ToList();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction) { return Cast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers, 0f).Count > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Cast(origin, direction, maxDistance, DefaultRaycastLayers, 0f).Count > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(origin, direction, maxDistance, layerMask, 0f).Count > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			var l = Cast(origin, direction, maxDistance, layerMask, 0f);
			hitInfo = l.Count > 0 ? l[0] : default(RaycastHit);
			return l.Count > 0;
		}
		public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction); }
		public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray.origin, ray.direction, maxDistance); }
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return Cast(start, end - start, (end - start).magnitude, layerMask, 0f).Count > 0; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, maxDistance, layerMask, radius).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c =>
			{
				if (c is SphereCollider sc) return (sc.transform.TransformPoint(sc.center) - position).magnitude <= sc.WorldRadius + radius;
				return (c.bounds.ClosestPoint(position) - position).magnitude <= radius;
			}).ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
	}
}
