// Stand-in for the engine's PlayMode enum: which animations Animation.Play stops.
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}
}
