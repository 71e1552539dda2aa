/*
 * Opens the lesson menu and checks what clicking a lesson changes: the lesson data, the loading
 * and countdown screens, the cycle's speed and the lesson buttons left afterward.
 */
using UnityEngine;
using Xunit;

// The lesson menu: a picked lesson starts the race, a locked one shows its lock message.
public class LessonsTests
{
	// Starts the game with the tutorial done and opens the lesson menu from the title.
	static GameHost OpenLessonMenu(string dataDir)
	{
		GameHost host = TestGame.Start(dataDir);
		// With the tutorial done, Play opens the lesson menu.
		ProductData.AddTutorial("BlasterCycle");
		TestGame.Run(host, "wait 3", "click BtnClose", "click BtnPlay");
		return host;
	}

	[Fact]
	public void PickingALessonStartsTheRace()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = OpenLessonMenu(dir);
		host.Run("click Add to 20");
		// The Add to 20 button picks lesson 201 with its content table tnLessonsAddL1.
		Assert.Equal(201, CmLessonData.pLessonID);
		Assert.Equal("tnLessonsAddL1", CmLessonData.pContentTableName);
		Assert.Contains("AniLoading", host.Run("screen"));
		// Two frames take the loading screen to the countdown, and the cycle stands still until
		// the countdown ends.
		host.Run("frames 2");
		Assert.Contains("[AniScCountDown3]", host.Run("screen"));
		Assert.Equal(0f, CycleGameManager.pInstance._CycleController.Speed);

		host.Run("wait 5");
		Assert.Contains("BtnShoot", host.Run("screen"));
		Assert.Contains("audio: play CycleGoSound", host.Run("log"));
		float distance = CycleGameManager.pInstance._TotalDistance;
		host.Run("wait 1");
		// Once racing, the distance grows by more than 5 in one second.
		Assert.True(CycleGameManager.pInstance._TotalDistance > distance + 5);
		TestGame.End(dir);
	}

	[Fact]
	public void ALockedLessonShowsItsLockMessageAndStartsNothing()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = OpenLessonMenu(dir);
		host.Run("click Subtract within 20");
		Assert.Contains("TxtMessage \"This lesson is locked. Get it in the store.\"", host.Run("screen"));
		host.Run("click BtnOK");
		host.Run("wait 1");
		string screen = host.Run("screen");
		Assert.DoesNotContain("TxtMessage", screen);
		Assert.DoesNotContain("AniLoading", screen);
		// The trailing newline checks that the button's line ends there, with no further flag
		// after its size.
		Assert.Contains("Button BtnLesson \"Subtract within 20\" [BtnLesson] 282,510 460x80\n", screen);

		host.Run("click Back");
		Assert.Contains("BtnPlay", host.Run("screen"));
		TestGame.End(dir);
	}
}
