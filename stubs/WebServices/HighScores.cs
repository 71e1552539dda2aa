using UnityEngine;

// Stand-in for the studio's online high scores: scores are sent for the current game settings and
// the high-score menu is opened; the scores are kept with the web services' local data.
public static class HighScores
{
	public static void SetCurrentGameSettings(string inGameName, int inGameID, bool inIsMultiplayer, int inDifficulty, int inGameLevel)
	{
		throw new System.NotImplementedException();
	}

	public static void AddGameData(string inKey, string inValue)
	{
		throw new System.NotImplementedException();
	}

	public static void LaunchHighScoresMenu(eLaunchPage inPage, GameObject inMsgObject)
	{
		throw new System.NotImplementedException();
	}
}
