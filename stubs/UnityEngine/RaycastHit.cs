// Stand-in for the engine's RaycastHit: what Physics.Raycast hit (collider, point, normal, distance).
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider mCollider;
		internal Vector3 mPoint;
		internal Vector3 mNormal;
		internal float mDistance;

		public Collider collider { get { return mCollider; } }
		public Vector3 point { get { return mPoint; } set { mPoint = value; } }
		public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
		public float distance { get { return mDistance; } set { mDistance = value; } }
		public Transform transform { get { return mCollider != null ? mCollider.transform : null; } }
	}
}
