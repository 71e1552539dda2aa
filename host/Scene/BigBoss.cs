// The scene's big-boss part: the unlocked-weapon dialog and the big boss's end dialog (a prefab).
public static class BigBossScene
{
	public static void Build(CycleGameManager gm)
	{
		gm._UiUnlocked = MainScene.Ui<UiUnlocked>("PfUiUnlocked", "Unlocked");
		gm._BigBossEndDBPrefab = MainScene.UiPrefab<UiBigBossEndDB>("PfUiBigBossEndDB", "BigBossEndDB").gameObject;
	}
}
