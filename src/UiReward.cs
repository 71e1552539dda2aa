using UnityEngine;

/// <summary>
/// The credits (coins) the player has earned and not yet synced: kept in PlayerPrefs under
/// "&lt;user ID&gt;Coins" ("Coins" for a guest).
/// </summary>
public static class UiReward
{
	public static int CreditsGained()
	{
		return PlayerPrefs.GetInt(UserInfo.pPrefsPrefix + "Coins");
	}
}
