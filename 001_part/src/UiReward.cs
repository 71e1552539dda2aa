/// <summary>
/// The credits (coins) the player has earned.
/// </summary>
public static class UiReward
{
	public static int CreditsGained()
	{
		throw new System.NotImplementedException();
	}
}
