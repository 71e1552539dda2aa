// Stand-in for the engine's Collider: a simple shape in world space that rays hit and that reports
// trigger overlaps.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		// The world-space box around the shape.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float d;
			if (IntersectRay(ray, out d) && d <= distance)
			{
				hitInfo.mCollider = this;
				hitInfo.mDistance = d;
				return true;
			}
			return false;
		}

		// Whether the collider takes part in raycasts and triggers now.
		internal bool IsLive()
		{
			return !mDestroyed && mGameObject != null && mGameObject.mActive && !mGameObject.mIsAsset;
		}

		internal virtual bool IntersectRay(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}

		// The point of the shape nearest to a world point.
		internal virtual Vector3 ClosestPoint(Vector3 point)
		{
			return transform.position;
		}
	}
}
