/// <summary>
/// Loads the locale string table of the current language.
/// </summary>
public static class LocaleTable
{
	private static bool mIsReady;

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	public static void Init()
	{
		throw new System.NotImplementedException();
	}
}
