/// <summary>
/// The player's in-game currency.
/// </summary>
public static class Money
{
	private static int mGameCurrency;

	// The balance before any account has answered: none.
	public static void InitDefault()
	{
		mGameCurrency = 0;
	}
}
