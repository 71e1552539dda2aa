// The scene's lessons part: the lesson menu.
public static class LessonsScene
{
	public static void Build(CycleGameManager gm)
	{
		UiCycleLessonMB menu = MainScene.Ui<UiCycleLessonMB>("PfUiCycleLessonMB", "CycleLessonMB");
		gm._LessonMenu = menu;
		gm._UiTitle._LessonMenu = menu;
	}
}
