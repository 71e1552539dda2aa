// The scene's high-score part: the offline high-score list with its ten rows (a menu on the same
// object), and the game's settings for the online scores and achievement.
using UnityEngine;

public static class HighScoresScene
{
	public static void Build(CycleGameManager gm)
	{
		UiHighScoresOffline scores = MainScene.Ui<UiHighScoresOffline>("PfUiHighScoresOffline", "HighScoresOffline");
		UiHighScoresMenuOffline rows = scores.gameObject.AddComponent<UiHighScoresMenuOffline>();
		rows._ParentInterfaceName = "UiHighScoresOffline";
		rows._BitmapList = new Texture[0];
		rows._MenuRect = new Rect(262, 160, 500, 420);
		rows._ItemRect = new Rect(0, 0, 500, 42);
		gm._UiHighScoresOffline = scores;
		gm._UiTitle._UiHighScoresOffline = scores;
		gm._GameModuleName = "Cycle";
		gm._GameModuleID = 1;
		gm._AchievementID = 1;
	}
}
