// Stand-in for the engine's Font: known by name only.
namespace UnityEngine
{
	public sealed class Font : Object
	{
	}
}
