using UnityEngine;
using Xunit;

// The options screen from the title: a toggle is kept and applied on the next start.
public class OptionsTests
{
	// Starts the game on that data folder, closes the promotional dialog and opens the options.
	static GameHost OpenOptions(string dataDir)
	{
		GameHost host = TestGame.Start(dataDir);
		TestGame.Run(host, "wait 3", "click BtnClose", "click BtnSettings");
		return host;
	}

	[Fact]
	public void TheMusicToggleIsKeptAndAppliedOnTheNextStart()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = OpenOptions(dir);
		Assert.Contains("BtnMusic \"Music\" [BtnMusicOff]", TestGame.Run(host, "click BtnMusic"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Assert.DoesNotContain("BtnMusic", TestGame.Run(host, "click BtnClose"));
		PlayerPrefs.SetInt("Coins", 5);

		host = OpenOptions(dir);
		Assert.Contains("audio: play MenuMusic on Music_Pool (loop muted)", host.Run("log"));
		string screen = host.Run("screen");
		Assert.Contains("BtnMusic \"Music\" [BtnMusicOff]", screen);
		Assert.Contains("BtnSFX \"Sound\" [BtnSFXOn]", screen);
		Assert.Contains("TxtCreditsAmount \"5\"", screen);
		TestGame.End(dir);
	}
}
