using UnityEngine;

// Stand-in for the wrapper around the ChartBoost ads plugin. Ads never show: a requested
// interstitial fails, which the listener relays to its objects on a later frame.
public static class ChartBoostWrapper
{
	public static void Init(string inAppID, string inAppSignature)
	{
		Debug.Log("ChartBoost: init " + inAppID);
	}

	public static void LoadInterstitial(string inLocation)
	{
		Debug.Log("ChartBoost: load interstitial");
		ChartBoostEventListener listener = ChartBoostEventListener.pInstance;
		if (listener != null)
		{
			UtWWWAsync.AnswerLater(delegate { listener.Relay("DidFailToLoadInterstitial", null); });
		}
	}
}
