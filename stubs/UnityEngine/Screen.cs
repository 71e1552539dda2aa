// Stand-in for the engine's Screen: the device screen size in pixels (1024x768).
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}
}
