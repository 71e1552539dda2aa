/// <summary>
/// The player's in-game currency.
/// </summary>
public static class Money
{
	public static void InitDefault()
	{
		throw new System.NotImplementedException();
	}
}
