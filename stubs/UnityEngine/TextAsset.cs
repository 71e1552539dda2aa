// Stand-in for the engine's TextAsset: a shipped text file.
namespace UnityEngine
{
	public class TextAsset : Object
	{
	}
}
