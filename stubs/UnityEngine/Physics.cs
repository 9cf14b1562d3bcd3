// Stand-in for the Unity engine's physics queries (UnityEngine): box, sphere and mesh colliders
// (a mesh by its bounds) placed by their transforms, hit by rays and swept spheres, filtered by
// the colliding object's layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public class Collider : Component
	{
		/// <summary>The local box the collider fills, grown by radius on every side for a swept sphere.</summary>
		internal virtual bool LocalBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

		/// <summary>Distance along the ray to the collider's box grown by radius, or -1 when missed.</summary>
		internal float Cast(Vector3 origin, Vector3 dir, float radius)
		{
			Vector3 min, max;
			if (!LocalBox(out min, out max)) return -1f;
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Quaternion inv = t.rotation.inverse;
			Vector3 o = inv * (origin - t.position);
			Vector3 d = inv * dir;
			// Because tmin starts at 0, a ray whose origin lies inside the grown box hits at
			// distance 0. Unity's Raycast does not report colliders that contain its origin.
			float tmin = 0f, tmax = float.MaxValue;
			for (int axis = 0; axis < 3; axis++) {
				float sc = Math.Abs(axis == 0 ? s.x : axis == 1 ? s.y : s.z);
				float lo = (axis == 0 ? min.x : axis == 1 ? min.y : min.z) * sc - radius;
				float hi = (axis == 0 ? max.x : axis == 1 ? max.y : max.z) * sc + radius;
				float oo = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				float dd = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				if (Math.Abs(dd) < 1e-8f) {
					if (oo < lo || oo > hi) return -1f;
					continue;
				}
				float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1f;
			}
			return tmin;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool LocalBox(out Vector3 min, out Vector3 max) { min = center - size * 0.5f; max = center + size * 0.5f; return true; }
	}

	/// <summary>A sphere, tested as the box round it.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool LocalBox(out Vector3 min, out Vector3 max)
		{
			Vector3 r = new Vector3(radius, radius, radius);
			min = center - r; max = center + r;
			return radius > 0f;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh mesh;
		internal override bool LocalBox(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			if (mesh == null) return false;
			min = mesh.bounds.min; max = mesh.bounds.max;
			return true;
		}
	}

	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~4;

		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.SceneObjects()) {
				if ((layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.m_Components) {
					Collider col = c as Collider;
					if (col == null) continue;
					float d = col.Cast(origin, dir, radius);
					if (d >= 0f && d <= maxDistance) hits.Add(new RaycastHit { collider = col, distance = d, point = origin + dir * d });
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = Cast(origin, direction, 0f, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, radius, maxDistance, layerMask).ToArray();
		}
	}
}
