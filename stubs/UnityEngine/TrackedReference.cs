// Stand-in for the engine's TrackedReference: base of AnimationState.
namespace UnityEngine
{
	public class TrackedReference
	{
	}
}
