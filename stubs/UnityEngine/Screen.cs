// Stand-in for the engine's Screen: the device screen size in pixels (1024x768 unless the host sets
// another with SetResolution).
namespace UnityEngine
{
	public sealed class Screen
	{
		static int sWidth = 1024;
		static int sHeight = 768;

		public static int width { get { return sWidth; } }
		public static int height { get { return sHeight; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			sWidth = width;
			sHeight = height;
		}

		internal static void Reset()
		{
			sWidth = 1024;
			sHeight = 768;
		}
	}
}
