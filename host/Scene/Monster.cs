// The scene's monster part: the dialog at the end of a monster.
public static class MonsterScene
{
	public static void Build(CycleGameManager gm)
	{
		gm._UiEndMonsterDB = MainScene.Ui<UiEndMonsterDB>("PfUiEndMonsterDB", "EndMonsterDB");
	}
}
