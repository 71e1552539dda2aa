using System;
using System.IO;
using UnityEngine;
using Xunit;

// The options screen from the title: a toggle is kept and applied on the next start.
public class OptionsTests
{
	// Starts the game with that data folder, closes the promotional dialog (first start)
	// and opens the options.
	static GameHost OpenOptions(string dataDir)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		GameHost host = GameHost.Start();
		host.Run("wait 3");
		host.Run("click BtnClose");
		host.Run("click BtnSettings");
		return host;
	}

	[Fact]
	public void TheMusicToggleIsKeptAndAppliedOnTheNextStart()
	{
		string dir = Path.Combine(Path.GetTempPath(), "options-test-" + Guid.NewGuid().ToString("N"));
		GameHost host = OpenOptions(dir);
		host.Run("click BtnMusic");
		Assert.Contains("BtnMusic \"Music\" [BtnMusicOff]", host.Run("screen"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		host.Run("click BtnClose");
		Assert.DoesNotContain("BtnMusic", host.Run("screen"));
		PlayerPrefs.SetInt("Coins", 5);

		host = OpenOptions(dir);
		Assert.Contains("audio: play MenuMusic on Music_Pool (loop muted)", host.Run("log"));
		string screen = host.Run("screen");
		Assert.Contains("BtnMusic \"Music\" [BtnMusicOff]", screen);
		Assert.Contains("BtnSFX \"Sound\" [BtnSFXOn]", screen);
		Assert.Contains("TxtCreditsAmount \"5\"", screen);
		PlayerLoop.Reset();
		Directory.Delete(dir, true);
	}
}
