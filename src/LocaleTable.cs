/// <summary>
/// Loads the locale string table of the device's language (Data/Locale/&lt;language&gt;.xml),
/// English when there is none. Once loaded (or missing: the callers' own texts show) the table and
/// the locale data are ready.
/// </summary>
public static class LocaleTable
{
	private const string DEFAULT_LANGUAGE = "en-US";

	private static bool mIsReady;
	private static string mLanguage;

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	public static void Init()
	{
		mLanguage = UtUtilities.GetLocaleLanguageV2();
		RsResourceManager.Load("RS_DATA/Locale/" + mLanguage + ".xml", TableLoaded);
	}

	private static void TableLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
	{
		if (inEvent == RsResourceLoadEvent.COMPLETE)
		{
			StringTable.Load((string)inObject);
		}
		else if (mLanguage != DEFAULT_LANGUAGE)
		{
			mLanguage = DEFAULT_LANGUAGE;
			RsResourceManager.Load("RS_DATA/Locale/" + mLanguage + ".xml", TableLoaded);
			return;
		}
		else
		{
			UtDebug.LogError("Locale table missing: " + inURL);
		}
		mIsReady = true;
		LocaleData.pIsReady = true;
	}
}
