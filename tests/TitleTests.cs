/*
 * Each test starts the game on a new data folder and reads the title screen and the log. The first
 * test also starts a second time on the same folder to see what PlayerPrefs keep between starts.
 * The second test follows the exit dialog through host.Quit.
 */
using UnityEngine;
using Xunit;

// The game loads to its title screen; the back key's exit dialog.
public class TitleTests
{
	[Fact]
	public void TheGameLoadsToTheTitleAndKeepsWhatItAwarded()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = TestGame.Start(dir);
		string screen = TestGame.Run(host, "wait 1");
		foreach (string item in new string[] { "BtnPlay", "BtnHighScores", "BtnTutorial", "BtnMoreGames", "BtnRegister", "BtnLogin", "BtnSettings", "[Logo_" })
		{
			Assert.Contains(item, screen);
		}
		Assert.DoesNotContain("AniWaitForLoad", screen);
		string log = host.Run("log");
		Assert.Contains("audio: play MenuMusic on Music_Pool (loop)", log);
		Assert.DoesNotContain("Exception", log);

		host.Run("click BtnMoreGames");
		Assert.Contains("OpenURL: market://", host.Run("log"));
		// With the network off, More Games shows the no-connection message and opens no address.
		Assert.Contains("TxtMessage \"No internet connection detected.\"", TestGame.Run(host, "net off", "click BtnMoreGames"));
		Assert.Equal("3001", PlayerPrefs.GetString("INVENTORY_ITEMS"));

		// A second start on the same folder keeps the awarded item 3001 without adding it again,
		// and CHART_BOOST_COUNT is 2 after the two starts.
		TestGame.Run(TestGame.Start(dir), "wait 1");
		Assert.Equal("3001", PlayerPrefs.GetString("INVENTORY_ITEMS"));
		Assert.Equal(2, PlayerPrefs.GetInt("CHART_BOOST_COUNT"));
		TestGame.End(dir);
	}

	[Fact]
	public void TheBackKeyOpensTheExitDialog()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = TestGame.Start(dir);
		string screen = TestGame.Run(host, "wait 1", "key Escape");
		Assert.Contains("BtnYes", screen);
		Assert.DoesNotContain("BtnPlay", screen);
		screen = TestGame.Run(host, "click BtnNo");
		Assert.DoesNotContain("BtnYes", screen);
		Assert.Contains("BtnPlay", screen);
		// Answering No keeps the game running; only Yes sets host.Quit.
		Assert.False(host.Quit);
		host.Run("key Escape");
		host.Run("click BtnYes");
		Assert.True(host.Quit);
		TestGame.End(dir);
	}
}
