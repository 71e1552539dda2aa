// Stand-in for the listener that relays the ChartBoost plugin's events (ads) to the
// objects in its message list.
public class ChartBoostEventListener : PluginEventListener
{
	private static ChartBoostEventListener mInstance;

	public static ChartBoostEventListener pInstance
	{
		get { return mInstance; }
	}

	public void Awake()
	{
		mInstance = this;
	}
}
