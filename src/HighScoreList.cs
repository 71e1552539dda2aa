/*
 * Keeps the device's offline high scores in one PlayerPrefs string. GetHighScores parses it into
 * entries in stored order; AddScore reads that list, inserts the new score after every entry at
 * least as high, and writes back only the first ten.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The offline high scores kept on the device, best first (at most ten).
/// </summary>
[Serializable]
public class HighScoreList
{
	// The list in PlayerPrefs: "score date" entries joined by commas.
	const string KEY = "HIGHSCORES";

	public HighScoreEntry[] HighScoreData;

	public static HighScoreList GetHighScores()
	{
		List<HighScoreEntry> entries = new List<HighScoreEntry>();
		foreach (string s in PlayerPrefs.GetString(KEY, string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			// Each entry is a score, a space, then a date written as yyyy-MM-dd, so parts[1] holds
			// the whole date.
			string[] parts = s.Split(' ');
			HighScoreEntry entry = new HighScoreEntry();
			entry.HighScore = int.Parse(parts[0]);
			entry.Date = parts[1];
			entries.Add(entry);
		}
		HighScoreList list = new HighScoreList();
		list.HighScoreData = entries.ToArray();
		return list;
	}

	public static void AddScore(int inScore)
	{
		List<HighScoreEntry> entries = new List<HighScoreEntry>(GetHighScores().HighScoreData);
		HighScoreEntry entry = new HighScoreEntry();
		entry.HighScore = inScore;
		entry.Date = DateTime.Now.ToString("yyyy-MM-dd");
		int at = 0;
		// Ties keep the older score first: adding 50 to 80,50,20 gives 80,50,50,20, with the new
		// 50 third.
		while (at < entries.Count && entries[at].HighScore >= inScore)
		{
			at++;
		}
		entries.Insert(at, entry);

		List<string> saved = new List<string>();
		for (int i = 0; i < entries.Count && i < 10; i++)
		{
			saved.Add(entries[i].HighScore + " " + entries[i].Date);
		}
		PlayerPrefs.SetString(KEY, string.Join(",", saved.ToArray()));
	}
}
