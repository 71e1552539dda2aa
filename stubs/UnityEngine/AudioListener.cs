// Stand-in for the engine's AudioListener: a marker for the object that hears the sounds.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
	}
}
