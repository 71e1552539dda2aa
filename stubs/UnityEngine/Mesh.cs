// Stand-in for the engine's Mesh: known by name only (no geometry is kept).
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
	}
}
