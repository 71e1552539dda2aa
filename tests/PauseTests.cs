/*
 * Each test starts a race on a fresh data folder with RaceTests.StartRace and drives it through
 * TestGame.Run, which returns the screen text after the commands. It reads the rider's CurrentPos
 * from CycleGameManager to tell a stopped race from a moving one. TestGame.End closes each test,
 * resetting the game's statics and deleting the folder.
 */
using UnityEngine;
using Xunit;

// The pause dialog in a race (pause, help, store, quit) and the back key's branches in a race.
public class PauseTests
{
	[Fact]
	public void PauseStopsTheRaceItsHelpAndStoreComeBackToItAndQuitGoesToTheTitle()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = RaceTests.StartRace(dir);
		CycleGameManager gm = CycleGameManager.pInstance;
		string screen = TestGame.Run(host, "click BtnScPause");
		Assert.Contains("ContinueBtn", screen);
		float pos = gm._CycleController.CurrentPos;
		// Comparing the whole screen before and after two seconds shows that nothing on it changes
		// while paused, and the position check below shows that the rider did not move either.
		Assert.Equal(screen, TestGame.Run(host, "wait 2"));
		Assert.Equal(pos, gm._CycleController.CurrentPos);

		Assert.Contains("TxtHelp", TestGame.Run(host, "click HelpBtn"));
		Assert.Contains("ContinueBtn", TestGame.Run(host, "click AniScHelpScreen"));
		Assert.Contains("BtnTabGems", TestGame.Run(host, "click StoreBtn", "wait 1"));
		screen = TestGame.Run(host, "click BtnClose", "wait 1");
		Assert.Contains("ContinueBtn", screen);
		// Returning from the help and the store lands on the pause dialog again, with the rider
		// still at the paused position.
		Assert.Equal(pos, gm._CycleController.CurrentPos);

		screen = TestGame.Run(host, "click ContinueBtn", "wait 1");
		Assert.DoesNotContain("ContinueBtn", screen);
		Assert.True(gm._CycleController.CurrentPos > pos);

		host.Run("log");
		screen = TestGame.Run(host, "click BtnScPause", "click QuitBtn", "wait 1");
		Assert.Contains("BtnPlay", screen);
		Assert.DoesNotContain("BtnScPause", screen);
		Assert.Contains("ChartBoost: load interstitial", host.Run("log"));
		// Quitting to the title sets the race distance back to zero.
		Assert.Equal(0f, gm._TotalDistance);
		TestGame.End(dir);
	}

	[Fact]
	public void TheBackKeyInARacePausesHidingTheAnswersResumesAndClosesTheHelp()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = RaceTests.StartRace(dir);
		// RideToMonster returns once a question is asked, so the back key below is pressed while
		// the answer meshes are on screen.
		string asked = MonsterTests.RideToMonster(host);
		Assert.Contains("TextMesh Answer(Clone) \"", asked);

		string screen = TestGame.Run(host, "key Escape", "wait 1");
		Assert.Contains("ContinueBtn", screen);
		Assert.DoesNotContain("TextMesh Answer", screen);
		Assert.True(CycleGameManager.pInstance._Paused);

		// A second Escape resumes, and one frame is enough for the dialog to go and the answers to
		// return.
		screen = TestGame.Run(host, "key Escape", "frames 1");
		Assert.DoesNotContain("ContinueBtn", screen);
		Assert.Contains("TextMesh Answer(Clone) \"", screen);

		// Escape pauses and HelpBtn opens the help; the second Escape closes only the help, so the
		// pause dialog stays and the game is still paused.
		screen = TestGame.Run(host, "key Escape", "click HelpBtn", "key Escape");
		Assert.DoesNotContain("TxtHelp", screen);
		Assert.Contains("ContinueBtn", screen);
		Assert.True(CycleGameManager.pInstance._Paused);
		TestGame.End(dir);
	}
}
