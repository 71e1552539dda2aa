// Stand-in for the listener that relays the Amazon in-app purchasing plugin's events to the
// objects in its message list.
public class AmazonIAPEventListener : PluginEventListener
{
	private static AmazonIAPEventListener mInstance;

	public static AmazonIAPEventListener pInstance
	{
		get { return mInstance; }
	}

	public void Awake()
	{
		mInstance = this;
		// The plugin starts with its listener and reports its SDK available (not in test mode).
		AmazonIAP.Send("OnAmazonSdkAvailable", false);
	}
}
