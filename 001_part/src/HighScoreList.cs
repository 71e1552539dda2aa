using System;

/// <summary>
/// The offline high scores kept on the device, best first.
/// </summary>
[Serializable]
public class HighScoreList
{
	public HighScoreEntry[] HighScoreData;

	public static HighScoreList GetHighScores()
	{
		throw new NotImplementedException();
	}

	public static void AddScore(int inScore)
	{
		throw new NotImplementedException();
	}
}
