using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game loads to its title screen; the back key's exit dialog.
public class TitleTests
{
	static GameHost sHost;

	// Starts the game with that data folder and waits until loading ends; returns the screen.
	static string Start(string dataDir)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		sHost = GameHost.Start();
		sHost.Run("wait 1");
		return sHost.Run("screen");
	}

	static string NewDataDir()
	{
		return Path.Combine(Path.GetTempPath(), "title-test-" + Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void TheGameLoadsToTheTitleAndKeepsWhatItAwarded()
	{
		string dir = NewDataDir();
		string screen = Start(dir);
		foreach (string item in new string[] { "BtnPlay", "BtnHighScores", "BtnTutorial", "BtnMoreGames", "BtnRegister", "BtnLogin", "BtnSettings", "[Logo_" })
		{
			Assert.Contains(item, screen);
		}
		Assert.DoesNotContain("AniWaitForLoad", screen);
		string log = sHost.Run("log");
		Assert.Contains("audio: play MenuMusic on Music_Pool (loop)", log);
		Assert.DoesNotContain("Exception", log);

		sHost.Run("click BtnMoreGames");
		Assert.Contains("OpenURL: market://", sHost.Run("log"));
		sHost.Run("net off");
		sHost.Run("click BtnMoreGames");
		Assert.Contains("TxtMessage \"No internet connection detected.\"", sHost.Run("screen"));
		Assert.Equal("3001", PlayerPrefs.GetString("INVENTORY_ITEMS"));

		Start(dir);
		Assert.Equal("3001", PlayerPrefs.GetString("INVENTORY_ITEMS"));
		Assert.Equal(2, PlayerPrefs.GetInt("CHART_BOOST_COUNT"));
		PlayerLoop.Reset();
		Directory.Delete(dir, true);
	}

	[Fact]
	public void TheBackKeyOpensTheExitDialog()
	{
		string dir = NewDataDir();
		Start(dir);
		sHost.Run("key Escape");
		string screen = sHost.Run("screen");
		Assert.Contains("BtnYes", screen);
		Assert.DoesNotContain("BtnPlay", screen);
		sHost.Run("click BtnNo");
		screen = sHost.Run("screen");
		Assert.DoesNotContain("BtnYes", screen);
		Assert.Contains("BtnPlay", screen);
		Assert.False(sHost.Quit);
		sHost.Run("key Escape");
		sHost.Run("click BtnYes");
		Assert.True(sHost.Quit);
		PlayerLoop.Reset();
		Directory.Delete(dir, true);
	}
}
