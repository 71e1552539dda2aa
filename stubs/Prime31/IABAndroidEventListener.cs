// Stand-in for the listener that relays the In-App Billing (Prime31, Android) plugin's events to the
// objects in its message list.
public class IABAndroidEventListener : PluginEventListener
{
	private static IABAndroidEventListener mInstance;

	public static IABAndroidEventListener pInstance
	{
		get { return mInstance; }
	}

	public void Awake()
	{
		mInstance = this;
	}
}
