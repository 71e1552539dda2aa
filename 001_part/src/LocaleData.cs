/// <summary>
/// The locale settings of the product (language and localized resources).
/// </summary>
public static class LocaleData
{
	private static bool mIsReady;

	public static bool pIsReady
	{
		get { return mIsReady; }
	}
}
