// Stand-in for the wrapper around the ChartBoost ads plugin. Ads never show.
public static class ChartBoostWrapper
{
	public static void Init(string inAppID, string inAppSignature)
	{
		throw new System.NotImplementedException();
	}

	public static void LoadInterstitial(string inLocation)
	{
		throw new System.NotImplementedException();
	}
}
