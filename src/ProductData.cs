using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's data for this product, such as the tutorials already completed, kept per player
/// in PlayerPrefs ("&lt;user ID&gt;TUTORIALS", names separated by commas).
/// </summary>
public static class ProductData
{
	private const string TUTORIALS_KEY = "TUTORIALS";

	private static List<string> mTutorials = new List<string>();

	// Reads the current player's data.
	public static void Init()
	{
		mTutorials.Clear();
		string saved = PlayerPrefs.GetString(UserInfo.pPrefsPrefix + TUTORIALS_KEY);
		if (saved.Length > 0)
		{
			mTutorials.AddRange(saved.Split(','));
		}
	}

	// Reads the data again after the player changed.
	public static void ReInit()
	{
		Init();
	}

	public static bool TutorialComplete(string inTutorialName)
	{
		return mTutorials.Contains(inTutorialName);
	}

	public static void AddTutorial(string inTutorialName)
	{
		if (!mTutorials.Contains(inTutorialName))
		{
			mTutorials.Add(inTutorialName);
			PlayerPrefs.SetString(UserInfo.pPrefsPrefix + TUTORIALS_KEY, string.Join(",", mTutorials.ToArray()));
		}
	}
}
