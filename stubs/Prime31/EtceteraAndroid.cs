using UnityEngine;

// Stand-in for the Etcetera (Prime31, Android) plugin: native dialogs such as the review prompt.
// No dialog shows: a review prompt is logged.
public static class EtceteraAndroid
{
	public static void askForReview(int inLaunchesUntilPrompt, int inHoursUntilFirstPrompt, int inHoursBetweenPrompts, string inTitle, string inMessage, string inPackageName)
	{
		Debug.Log("askForReview: " + inTitle + " / " + inMessage + " (" + inPackageName + ")");
	}
}
