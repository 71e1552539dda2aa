using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The slide store's data: Init loads it (Data/Store/StoreSettings.xml, a SlideStoreSettings),
/// pIsReady tells when pSlideStoreSettings can be read.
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
		RsResourceManager.Load("RS_DATA/Store/StoreSettings.xml", SettingsLoaded);
	}

	private static void SettingsLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
	{
		if (inEvent == RsResourceLoadEvent.ERROR)
		{
			UtDebug.LogError("Store settings missing: " + inURL);
			return;
		}
		mSlideStoreSettings = (SlideStoreSettings)new XmlSerializer(typeof(SlideStoreSettings)).Deserialize(new StringReader((string)inObject));
		mIsReady = true;
	}
}
