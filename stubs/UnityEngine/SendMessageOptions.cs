// Stand-in for the engine's SendMessageOptions enum: whether SendMessage requires a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
