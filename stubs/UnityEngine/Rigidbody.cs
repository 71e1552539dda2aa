// Stand-in for the engine's Rigidbody: a marker (no physics simulation is run).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
