// The scene's high-score part: the offline high-score list.
public static class HighScoresScene
{
	public static void Build(CycleGameManager gm)
	{
		UiHighScoresOffline scores = MainScene.Ui<UiHighScoresOffline>("PfUiHighScoresOffline", "HighScoresOffline");
		gm._UiHighScoresOffline = scores;
		gm._UiTitle._UiHighScoresOffline = scores;
	}
}
