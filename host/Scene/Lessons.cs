// The scene's lessons part: the lesson menu with its lesson list (a scroll menu on the same object)
// and the wait screen shown while a picked lesson's race loads.
using UnityEngine;

public static class LessonsScene
{
	public static void Build(CycleGameManager gm)
	{
		UiCycleLessonMB menu = MainScene.Ui<UiCycleLessonMB>("PfUiCycleLessonMB", "CycleLessonMB");
		menu._WaitUI = MainScene.Ui<UiInterface>("PfUiLessonWait", "LessonWait");
		UiCycleLessonMBScrollMenu list = menu.gameObject.AddComponent<UiCycleLessonMBScrollMenu>();
		list._ParentInterfaceName = "UiCycleLessonMB";
		list._BitmapList = new Texture[0];
		list._MenuRect = new Rect(262, 200, 500, 400);
		list._ItemRect = new Rect(0, 0, 500, 100);
		list._LockMsg = new LocaleString("This lesson is locked. Get it in the store.");
		gm._LessonMenu = menu;
		gm._UiTitle._LessonMenu = menu;
	}
}
