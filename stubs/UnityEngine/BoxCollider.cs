// Stand-in for the engine's BoxCollider: a box (center and size in local space) turned and scaled
// with its transform.
using System;

namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal Quaternion WorldRotation { get { return transform.rotation; } }

		internal Vector3 WorldHalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(size * 0.5f, transform.lossyScale);
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		public override Bounds bounds
		{
			get
			{
				Vector3 c = WorldCenter;
				Quaternion r = WorldRotation;
				Vector3 h = WorldHalfExtents;
				Vector3 ax = r * new Vector3(h.x, 0f, 0f);
				Vector3 ay = r * new Vector3(0f, h.y, 0f);
				Vector3 az = r * new Vector3(0f, 0f, h.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(c, ext * 2f);
			}
		}

		internal override bool IntersectRay(Ray ray, out float distance)
		{
			Quaternion inv = Quaternion.Inverse(WorldRotation);
			Ray local = new Ray(inv * (ray.origin - WorldCenter), inv * ray.direction);
			Bounds b = new Bounds(Vector3.zero, WorldHalfExtents * 2f);
			return b.IntersectRay(local, out distance);
		}

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Quaternion r = WorldRotation;
			Vector3 c = WorldCenter;
			Vector3 h = WorldHalfExtents;
			Vector3 local = Quaternion.Inverse(r) * (point - c);
			local = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
			return c + r * local;
		}
	}
}
