// The scene's options part: the options screen (enabled to open it).
public static class OptionsScene
{
	public static void Build(CycleGameManager gm)
	{
		UiCycleOptions options = MainScene.Ui<UiCycleOptions>("PfUiCycleOptions", "CycleOptions");
		options.enabled = false;
		gm._UiTitle._UiCycleOptions = options;
	}
}
