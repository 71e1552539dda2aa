/*
 * Plays races through the game host and checks the scores shown on the offline list and logged
 * from the online board. Race drives one whole race from the title and reads its score from the
 * end dialog, so the lists are compared with what was really scored. The last test fills
 * HighScoreList directly and checks its order, its cap of ten and the rows it leaves blank.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// High scores: the offline list after a guest's games, the online board after a logged-in child's
// game, and the offline list's rules.
public class HighScoresTests
{
	/// <summary>
	/// Rows print the date of play in this yyyy-MM-dd form.
	/// </summary>
	static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

	// From the title, a race of the first lesson with that many blasts, to the end dialog's OK;
	// returns the score it showed.
	static int Race(GameHost host, int blasts)
	{
		// The wait covers the loading and the countdown before the blasts are clicked.
		TestGame.Run(host, "click BtnPlay", "click Multiply by 2 to 5", "wait 6");
		for (int i = 0; i < blasts; i++)
		{
			TestGame.Run(host, "click BtnBlasts", "wait 1");
		}
		string screen = "";
		// Polls in steps of 5 seconds, at most 60 times, until the end dialog shows TxtScoreNum;
		// that screen is kept so the score can be read after OK closes it.
		for (int i = 0; i < 60 && !screen.Contains("TxtScoreNum"); i++)
		{
			screen = TestGame.Run(host, "wait 5");
		}
		TestGame.Run(host, "click BtnOK", "wait 1");
		return int.Parse(Regex.Match(screen, "TxtScoreNum \"(\\d+)\"").Groups[1].Value);
	}

	[Fact]
	public void AGuestsGamesAreListedBestFirstOnTheTitle()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = TestGame.Start(dir);
		// With the tutorial done, Play leads straight to the lessons.
		ProductData.AddTutorial("BlasterCycle");
		TestGame.Run(host, "wait 3", "click BtnClose");
		int low = Race(host, 1);
		int high = Race(host, 2);
		Assert.True(high > low);

		string screen = TestGame.Run(host, "click BtnHighScores");
		// The list opens over a mask that hides the title's Play button.
		Assert.Contains("[Mask]", screen);
		Assert.DoesNotContain("BtnPlay", screen);
		// Each row is four screen lines: the rank padded to two places, the name, the score and
		// the date; the rank 2 pattern skips the name line with a bare ".*\n".
		Assert.Matches("TxtPlayerRank \" 1\".*\n.*TxtPlayerName \"Guest\".*\n.*TxtPlayerScore \"" + high + "\".*\n.*TxtPlayerDate \"" + Today + "\"", screen);
		Assert.Matches("TxtPlayerRank \" 2\".*\n.*\n.*TxtPlayerScore \"" + low + "\".*\n.*TxtPlayerDate \"" + Today + "\"", screen);
		screen = TestGame.Run(host, "click BtnOK");
		Assert.DoesNotContain("TxtPlayerRank", screen);
		Assert.Contains("BtnHighScores", screen);
		TestGame.End(dir);
	}

	[Fact]
	public void ALoggedInChildsGameIsOnTheOnlineBoardAndTheTitleNeedsAConnection()
	{
		string dir = TestGame.NewDataDir();
		string file = Path.Combine(dir, "WebServices.xml");
		// One parent with one child whose DisplayName is the name the board shows.
		File.WriteAllText(file, "<WebServices><Parent Email=\"ann@example.com\" Password=\"secret\"><Child UserID=\"sam1\" Name=\"Sam\" DisplayName=\"Rider7\"/></Parent></WebServices>");
		GameHost host = TestGame.Start(dir);
		TestGame.Run(host, "wait 3", "click BtnClose", "click BtnLogin", "click TxtLoginEmail", "type ann@example.com",
			"click TxtLoginPassword", "type secret", "click BtnLogin", "wait 0.2", "click Sam", "wait 0.2");
		ProductData.AddTutorial("BlasterCycle");
		host.Run("log");

		int score = Race(host, 1);
		string log = host.Run("log");
		// The board header names its page and the lesson's level and difficulty, and the child's
		// display name heads the list.
		Assert.Contains("High scores (best score, Cycle level 1 difficulty 1):\n1. Rider7 " + score + " " + Today, log);
		Assert.Contains("BtnPlay", host.Run("screen"));
		// The race also wrote an achievement into the account file.
		Assert.Contains("<Achievement ID=\"1\"", File.ReadAllText(file));

		host.Run("click BtnHighScores");
		Assert.Contains("High scores (friends):\n1. Rider7 " + score + " " + Today, host.Run("log"));
		Assert.Contains("BtnHighScores", host.Run("screen"));
		// With the network off, the title's high-score button gives the connection error dialog.
		Assert.Contains("\"Connection Error!\"", TestGame.Run(host, "net off", "click BtnHighScores"));
		TestGame.End(dir);
	}

	[Fact]
	public void TheListKeepsTheTenBestFirstInTenRowsAndLeavesZeroScoresBlank()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = TestGame.Start(dir);
		TestGame.Run(host, "wait 3", "click BtnClose");
		// Nine scores with a zero and two 50s: the zero is left blank, so 10 rows show only 8
		// numbered entries.
		foreach (int score in new int[] { 30, 0, 120, 50, 90, 50, 20, 60, 40 })
		{
			HighScoreList.AddScore(score);
		}
		UiHighScoresMenuOffline rows = CycleGameManager.pInstance._UiHighScoresOffline.GetComponent<UiHighScoresMenuOffline>();
		string screen = TestGame.Run(host, "click BtnHighScores");
		Assert.Equal(10, rows.GetNumItems());
		Assert.Equal("120 90 60 50 50 40 30 20 ", Scores(screen));
		Assert.Contains("TxtPlayerRank \" 8\"", screen);
		Assert.DoesNotContain("TxtPlayerRank \" 9\"", screen);

		// With these three the list holds 12 entries; only the ten best are kept, so 5 and 0 drop
		// out and 100 and 10 take their places.
		HighScoreList.AddScore(100);
		HighScoreList.AddScore(10);
		HighScoreList.AddScore(5);
		Assert.Equal(10, HighScoreList.GetHighScores().HighScoreData.Length);
		// Closing and opening again rebuilds the rows from the updated list.
		screen = TestGame.Run(host, "click CloseBtn", "click BtnHighScores");
		Assert.Equal(10, rows.GetNumItems());
		Assert.Equal("120 100 90 60 50 50 40 30 20 10 ", Scores(screen));
		Assert.Contains("TxtPlayerRank \"10\"", screen);
		TestGame.End(dir);
	}

	/// <summary>
	/// Joins every score number on the screen in screen order, each followed by a space.
	/// </summary>
	static string Scores(string screen)
	{
		string scores = "";
		foreach (Match m in Regex.Matches(screen, "TxtPlayerScore \"(\\d+)\""))
		{
			scores += m.Groups[1].Value + " ";
		}
		return scores;
	}
}
