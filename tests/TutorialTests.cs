using UnityEngine;
using Xunit;

// The tutorial: the first play runs its stages and ends on the lesson menu.
public class TutorialTests
{
	[Fact]
	public void TheFirstPlayRunsTheTutorialToTheLessonMenu()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = TestGame.Start(dir);
		string screen = TestGame.Run(host, "wait 3", "click BtnClose", "click BtnPlay");
		Assert.Contains("TxtMessage \"Tilt your device", screen);
		Assert.Contains("[ImgTilt]", screen);
		Assert.True(CycleGameManager.pInstance._Paused);

		// Riding the stage's distance shows the next hint; its HUD button flashes while it shows.
		screen = TestGame.Run(host, "click BtnOK", "wait 20");
		Assert.Contains("TxtMessage \"Tap SHOOT", screen);
		screen += TestGame.Run(host, "frames 15");
		Assert.Contains("BtnShoot [BtnShoot] 884,620 120x120 tinted", screen);
		Assert.Contains("BtnShoot [BtnShoot] 884,620 120x120\n", screen);

		// From the second stage on, Skip jumps to the next hint.
		screen = TestGame.Run(host, "click BtnOK");
		Assert.DoesNotContain("tinted", screen);
		Assert.False(CycleGameManager.pInstance._Paused);
		Assert.Contains("TxtMessage \"Walls take two shots", TestGame.Run(host, "click BtnSkip"));
		Assert.Contains("TxtMessage \"Your health is low", TestGame.Run(host, "click BtnOK", "wait 20"));
		Assert.Contains("TxtMessage \"Well done!", TestGame.Run(host, "click BtnOK", "wait 20"));

		// The last hint's OK marks the tutorial done for the player and opens the lesson menu.
		Assert.Contains("Pick a lesson", TestGame.Run(host, "click BtnOK", "wait 1"));
		Assert.False(CycleGameManager.pInstance._TutorialMode);
		Assert.Equal("BlasterCycle", PlayerPrefs.GetString("TUTORIALS"));
		TestGame.End(dir);
	}
}
