/// <summary>
/// The slide store's data: Init loads it, pIsReady tells when pSlideStoreSettings can be read.
/// </summary>
public class PSSlideStoreData
{
	private static bool					mIsReady = false;
	private static SlideStoreSettings	mSlideStoreSettings = null;

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	public static SlideStoreSettings pSlideStoreSettings
	{
		get { return mSlideStoreSettings; }
	}

	public static void Init()
	{
		throw new System.NotImplementedException();
	}
}
