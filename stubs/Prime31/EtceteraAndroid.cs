using System.Collections.Generic;
using UnityEngine;

// Stand-in for the Etcetera (Prime31, Android) plugin: native dialogs such as the review prompt.
// No dialog shows: a review prompt is recorded (its title) and logged.
public static class EtceteraAndroid
{
	private static List<string> mReviewRequests = new List<string>();

	public static List<string> pReviewRequests
	{
		get { return mReviewRequests; }
	}

	public static void askForReview(int inLaunchesUntilPrompt, int inHoursUntilFirstPrompt, int inHoursBetweenPrompts, string inTitle, string inMessage, string inPackageName)
	{
		mReviewRequests.Add(inTitle);
		Debug.Log("askForReview: " + inTitle + " / " + inMessage + " (" + inPackageName + ")");
	}
}
