using UnityEngine;

/// <summary>
/// The lessons the player has mastered, by activity, kept per user in the player prefs as
/// "activity:lesson" entries.
/// </summary>
public static class MasteryData
{
	public static void AddLesson(int inActivityID, int inLessonID)
	{
		string key = "MasteredLessons";
		if (UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
		{
			key = key + "_" + UserInfo.pInstance.UserID;
		}
		string entry = inActivityID + ":" + inLessonID;
		string list = PlayerPrefs.GetString(key, string.Empty);
		if (System.Array.IndexOf(list.Split(','), entry) < 0)
		{
			PlayerPrefs.SetString(key, list.Length > 0 ? list + "," + entry : entry);
		}
	}
}
