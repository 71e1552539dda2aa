// Stand-in for the engine's Time: simulated, deterministic time that PlayerLoop advances by a fixed
// frame time each frame.
namespace UnityEngine
{
	public sealed class Time
	{
		internal static float sFrameTime = 1f / 30f;
		internal static float sTime;
		internal static float sRealtime;
		internal static int sFrameCount;

		public static float deltaTime { get { return sFrameTime; } }
		public static float time { get { return sTime; } }
		public static float realtimeSinceStartup { get { return sRealtime; } }
		public static int frameCount { get { return sFrameCount; } }

		internal static void Reset()
		{
			sFrameTime = 1f / 30f;
			sTime = 0f;
			sRealtime = 0f;
			// frameCount goes on rising: the game's static frame marks (UiInterface) must not meet a
			// frame number of an earlier run in the same process.
		}
	}
}
