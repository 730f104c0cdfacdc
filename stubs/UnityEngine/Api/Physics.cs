// Stand-in for the Unity engine: Physics queries (Raycast, SphereCast) against the box and sphere colliders that exist.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform => m_Collider != null ? m_Collider.transform : null;
	}

	/// <summary>
	/// Unity's enum also has Collide, and its UseGlobal follows Physics.queriesHitTriggers; here
	/// UseGlobal always lets triggers be hit.
	/// </summary>
	public enum QueryTriggerInteraction { UseGlobal, Ignore }

	public static partial class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
			=> SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			hitInfo = default(RaycastHit);
			if (direction.sqrMagnitude < 1E-12f) return false;
			Ray ray = new Ray(origin, direction);
			bool found = false;
			foreach (Collider c in Collider.Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
				// A collider that contains the start point is reported as a hit at distance 0,
				// since both shape casts clamp the entry to 0; Unity's raycasts and sphere casts
				// do not detect colliders they start inside.
				if (c.Cast(ray, radius, out RaycastHit h) && h.distance <= maxDistance && (!found || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}
	}

	// Colliders exist while their object lives; a query sees those enabled and active in the hierarchy.
	public partial class Collider : Component
	{
		static readonly List<WeakReference<Collider>> s_All = new List<WeakReference<Collider>>();
		public Collider() { lock (s_All) s_All.Add(new WeakReference<Collider>(this)); }

		internal static List<Collider> Active()
		{
			var list = new List<Collider>();
			lock (s_All)
			{
				s_All.RemoveAll(w => !w.TryGetTarget(out Collider c) || c.m_Destroyed);
				foreach (var w in s_All)
					if (w.TryGetTarget(out Collider c) && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) list.Add(c);
			}
			return list;
		}

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// Ray (radius 0) or swept sphere against this shape; the hit point lies on the shape's surface.
		internal virtual bool Cast(Ray ray, float radius, out RaycastHit hit) { hit = default(RaycastHit); return false; }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Cast(Ray ray, float radius, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			// The box in its own space, grown by the radius (scaled into that space).
			Vector3 scale = transform.lossyScale;
			Vector3 grow = new Vector3(SafeDiv(radius, scale.x), SafeDiv(radius, scale.y), SafeDiv(radius, scale.z));
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 far = transform.InverseTransformPoint(ray.origin + ray.direction);
			// Growing the box by the radius keeps its edges and corners square, so a swept sphere
			// can hit near them where Unity's exact sweep would miss.
			var box = new Bounds(center, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) + grow * 2f);
			Vector3 d = far - o;
			if (!box.IntersectRay(new Ray(o, d), out float t)) return false;
			// t is along the normalized local direction; back to the world distance.
			Vector3 localHit = o + d.normalized * t;
			Vector3 worldHit = transform.TransformPoint(localHit);
			Vector3 rel = localHit - box.center, ext = box.extents;
			Vector3 ln = Vector3.zero;
			float best = -1f;
			for (int i = 0; i < 3; i++)
			{
				float f = ext[i] > 0f ? Math.Abs(rel[i]) / ext[i] : 0f;
				if (f > best) { best = f; ln = Vector3.zero; ln[i] = Math.Sign(rel[i]); }
			}
			Vector3 normal = transform.TransformDirection(ln).normalized;
			hit.m_Collider = this;
			hit.normal = normal;
			hit.distance = Vector3.Distance(ray.origin, worldHit);
			hit.point = worldHit - normal * radius;
			return true;
		}
		static float SafeDiv(float a, float b) => Math.Abs(b) > 1E-8f ? a / Math.Abs(b) : 0f;
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		internal override bool Cast(Ray ray, float radius, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Vector3 c = transform.TransformPoint(center);
			float r = worldRadius + radius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - r * r;
			if (cc > 0f && b > 0f) return false;
			float disc = b * b - cc;
			if (disc < 0f) return false;
			float t = Math.Max(0f, -b - (float)Math.Sqrt(disc));
			Vector3 p = ray.GetPoint(t);
			Vector3 n = (p - c).normalized;
			hit.m_Collider = this;
			hit.normal = n;
			hit.distance = t;
			hit.point = p - n * radius;
			return true;
		}
	}
}
