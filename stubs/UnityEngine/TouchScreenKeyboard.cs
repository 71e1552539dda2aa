// Stand-in for the engine's TouchScreenKeyboard: no on-screen keyboard is shown; the host types
// text through Input.TypeText instead.
namespace UnityEngine
{
	public sealed class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
	}
}
