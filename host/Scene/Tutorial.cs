// The scene's tutorial part: the tutorial's hint dialog and its stages (the hint, the dialog's
// picture, the HUD buttons that flash, the distance ridden and the obstacles met). The tutorial
// rides the CITY theme; the last stage's OK ends it.
using UnityEngine;

public static class TutorialScene
{
	public static void Build(CycleGameManager gm)
	{
		gm._UiTutorialDB = MainScene.Ui<UiTutorialDB>("PfUiTutorialDB", "TutorialDB");
		gm._UiTutorialDB._UiCycleHUD = gm._HUDObject.GetComponent<UiCycleHUD>();

		GameObject points = RaceScene.Points();
		GameObject crate = RaceScene.Obstacle<CycleObstacle>("Crate", 1, 10, points, 2, -90f, 90f);
		GameObject rock = RaceScene.Obstacle<CycleObstacle>("Rock", 1, 10, points, 2, 0f);
		GameObject wall = RaceScene.Obstacle<CycleObstacle>("Wall", 2, 20, points, 2, -45f, 0f, 45f);
		GameObject health = RaceScene.Obstacle<CyclePowerUp>("Health", 0, 0, null, 2, 90f);
		gm._TutorialStages = new CycleTutorialStage[]
		{
			Stage(10060, "Tilt your device left and right to steer round the tube. Ride between the crates!", "ImgTilt", null, crate),
			Stage(10061, "Tap SHOOT to blast the rocks out of your way.", null, "BtnShoot", rock),
			Stage(10062, "Walls take two shots. In a tight spot, tap BLAST to clear everything ahead.", null, "BtnBlasts", wall),
			Stage(10063, "Your health is low. Steer into the health power-ups to fill it up.", "ImgHealth", null, health),
			Stage(10064, "Well done! Now beat the monsters by answering their maths questions.", null, null, crate),
		};
	}

	static CycleTutorialStage Stage(int id, string text, string uiItem, string flashItem, GameObject obstacle)
	{
		CycleTutorialStage stage = new CycleTutorialStage();
		stage._Description = text;
		stage._DescriptionID = id;
		stage._UiItem = uiItem;
		stage._FlashItems = flashItem == null ? null : new string[] { flashItem };
		stage._Distance = 200;
		CycleDifficultySettings s = new CycleDifficultySettings();
		s._CycleSpeed = 25;
		s._Obstacles = new GameObject[] { obstacle };
		s._ObstacleCount = new CycleMinMax();
		s._ObstacleCount._Min = 1;
		s._ObstacleCount._Max = 1;
		s._ObstacleDistance = new CycleMinMax();
		s._ObstacleDistance._Min = 20;
		s._ObstacleDistance._Max = 30;
		// No shields; no monster (_SetsBetweenContent stays 0, which the set count, counted up first,
		// never equals). The last stage's obstacles go when its OK ends the tutorial.
		s._ShieldChance = -1;
		stage._Settings = s;
		return stage;
	}
}
