// Stand-in for the engine's RaycastHit: what Physics.Raycast hit (collider, distance).
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider mCollider;
		internal float mDistance;

		public Collider collider { get { return mCollider; } }
		public float distance { get { return mDistance; } }
	}
}
