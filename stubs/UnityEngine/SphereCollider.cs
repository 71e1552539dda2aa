// Stand-in for the engine's SphereCollider: a sphere (center in local space, radius scaled by the
// largest axis of its transform's scale).
using System;

namespace UnityEngine
{
	public sealed class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public override Bounds bounds
		{
			get
			{
				float r = WorldRadius;
				return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f);
			}
		}

		internal override bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 c = WorldCenter;
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float cc = Vector3.Dot(oc, oc) - r * r;
			distance = 0f;
			if (cc > 0f && b > 0f)
			{
				return false;
			}
			float disc = b * b - cc;
			if (disc < 0f)
			{
				return false;
			}
			// A ray starting inside the sphere hits at distance 0 here; the engine's raycasts skip
			// a collider that contains the ray's origin.
			distance = -b - (float)Math.Sqrt(disc);
			if (distance < 0f)
			{
				distance = 0f;
			}
			return true;
		}

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 c = WorldCenter;
			Vector3 d = point - c;
			float r = WorldRadius;
			if (d.sqrMagnitude <= r * r)
			{
				return point;
			}
			return c + d.normalized * r;
		}
	}
}
