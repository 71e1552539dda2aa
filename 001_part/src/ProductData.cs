using System.Collections.Generic;

/// <summary>
/// The player's data for this product, such as the tutorials already completed.
/// </summary>
public static class ProductData
{
	private static List<string> mTutorials = new List<string>();

	public static void Init()
	{
		throw new System.NotImplementedException();
	}

	public static void ReInit()
	{
		throw new System.NotImplementedException();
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
		}
	}
}
