// Stand-in for the engine's Bounds: an axis-aligned box (center and extents).
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public bool Intersects(Bounds bounds)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			Vector3 blo = bounds.min;
			Vector3 bhi = bounds.max;
			return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
		}

		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i];
				float d = ray.direction[i];
				if (Math.Abs(d) < 1E-12f)
				{
					if (o < lo[i] || o > hi[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o) / d;
				float t2 = (hi[i] - o) / d;
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax)
				{
					return false;
				}
			}
			if (tmax < 0f)
			{
				return false;
			}
			distance = tmin >= 0f ? tmin : 0f;
			return true;
		}

		public override string ToString()
		{
			return "Center: " + m_Center + ", Extents: " + m_Extents;
		}
	}
}
