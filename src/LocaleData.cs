/// <summary>
/// The locale settings of the product (language and localized resources); ready once the locale
/// table has loaded.
/// </summary>
public static class LocaleData
{
	private static bool mIsReady;

	public static bool pIsReady
	{
		get { return mIsReady; }
		set { mIsReady = value; }
	}
}
