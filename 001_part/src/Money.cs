/// <summary>
/// The player's in-game currency.
/// </summary>
public static class Money
{
	private static int mGameCurrency;

	public static int pGameCurrency
	{
		get { return mGameCurrency; }
	}

	// The balance before any account has answered: none.
	public static void InitDefault()
	{
		mGameCurrency = 0;
	}
}
