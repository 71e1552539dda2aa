// Stand-in for the engine's iPhoneSettings (the era's iOS device info): this device is not an iOS one.
namespace UnityEngine
{
	public sealed class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}
}
