using System;

/// <summary>
/// One offline high score and the date it was made.
/// </summary>
[Serializable]
public class HighScoreEntry
{
	public int HighScore;
	public string Date;
}
