// Stand-in for the engine's Physics: raycasts against the live colliders (boxes and spheres) and the
// overlap test PlayerLoop uses for triggers. No bodies are simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			// The mask -1 takes in every layer, Ignore Raycast too; the engine's Raycast without a
			// mask uses Physics.DefaultRaycastLayers, which leaves that layer out.
			return Raycast(ray, out hitInfo, distance, -1);
		}

		// The nearest hit along the ray within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				RaycastHit h;
				if (c.Raycast(ray, out h, distance) && (!found || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}

		internal static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.sLiveObjects)
			{
				Collider c = o as Collider;
				if (c != null && c.IsLive())
				{
					list.Add(c);
				}
			}
			return list;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			SphereCollider sa = a as SphereCollider;
			SphereCollider sb = b as SphereCollider;
			BoxCollider ba = a as BoxCollider;
			BoxCollider bb = b as BoxCollider;
			if (sa != null && sb != null)
			{
				float r = sa.WorldRadius + sb.WorldRadius;
				return (sa.WorldCenter - sb.WorldCenter).sqrMagnitude <= r * r;
			}
			if (sa != null && bb != null)
			{
				return SphereBox(sa, bb);
			}
			if (ba != null && sb != null)
			{
				return SphereBox(sb, ba);
			}
			if (ba != null && bb != null)
			{
				return BoxBox(ba, bb);
			}
			// Colliders other than boxes and spheres meet here by their bounding boxes only, where
			// the engine tests their true shapes.
			return a.bounds.Intersects(b.bounds);
		}

		static bool SphereBox(SphereCollider s, BoxCollider b)
		{
			Vector3 c = s.WorldCenter;
			float r = s.WorldRadius;
			return (b.ClosestPoint(c) - c).sqrMagnitude <= r * r;
		}

		// Separating axis test of two oriented boxes.
		static bool BoxBox(BoxCollider a, BoxCollider b)
		{
			Vector3 ca = a.WorldCenter;
			Vector3 cb = b.WorldCenter;
			Quaternion ra = a.WorldRotation;
			Quaternion rb = b.WorldRotation;
			Vector3 ha = a.WorldHalfExtents;
			Vector3 hb = b.WorldHalfExtents;
			Vector3[] axA = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
			Vector3[] axB = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
			Vector3 d = cb - ca;
			List<Vector3> axes = new List<Vector3>();
			axes.AddRange(axA);
			axes.AddRange(axB);
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					Vector3 c = Vector3.Cross(axA[i], axB[j]);
					if (c.sqrMagnitude > 1E-08f)
					{
						axes.Add(c.normalized);
					}
				}
			}
			foreach (Vector3 axis in axes)
			{
				float pa = ha.x * Math.Abs(Vector3.Dot(axA[0], axis)) + ha.y * Math.Abs(Vector3.Dot(axA[1], axis)) + ha.z * Math.Abs(Vector3.Dot(axA[2], axis));
				float pb = hb.x * Math.Abs(Vector3.Dot(axB[0], axis)) + hb.y * Math.Abs(Vector3.Dot(axB[1], axis)) + hb.z * Math.Abs(Vector3.Dot(axB[2], axis));
				if (Math.Abs(Vector3.Dot(d, axis)) > pa + pb)
				{
					return false;
				}
			}
			return true;
		}
	}
}
