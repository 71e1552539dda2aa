// The scene's tutorial part: the tutorial's message dialog.
public static class TutorialScene
{
	public static void Build(CycleGameManager gm)
	{
		gm._UiTutorialDB = MainScene.Ui<UiTutorialDB>("PfUiTutorialDB", "TutorialDB");
		gm._UiTutorialDB._UiCycleHUD = gm._HUDObject.GetComponent<UiCycleHUD>();
	}
}
