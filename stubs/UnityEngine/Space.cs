// Stand-in for the engine's Space enum: the space a Transform move or turn is given in.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
