// Stand-in for the engine's iPhoneGeneration enum: the iOS device model (never reported on this stand-in, which is an Android device).
namespace UnityEngine
{
	public enum iPhoneGeneration
	{
		Unknown = 0,
		iPhone = 1,
		iPhone3G = 2,
		iPhone3GS = 3,
		iPodTouch1Gen = 4,
		iPodTouch2Gen = 5,
		iPodTouch3Gen = 6,
		iPad1Gen = 7,
		iPhone4 = 8,
		iPodTouch4Gen = 9,
		iPad2Gen = 10
	}
}
