// The scene's title part: the title screen, its no-connection dialog, the exit dialog and the
// device's back key.
using UnityEngine;

public static class TitleScene
{
	public static void Build(CycleGameManager gm)
	{
		UiTitle title = MainScene.Ui<UiTitle>("PfUiTitle", "Title");
		title._GameManager = gm;
		title._RateTitleID = 10044;
		title._RateMsgID = 10045;
		title._NoNameSavedTxt._ID = 10051;
		title._MathBlasterLink = "RS_DATA/GamePage/en-US/index.html";
		gm._UiTitle = title;

		UiConnectionError netError = MainScene.Ui<UiConnectionError>("PfUiConnectionError", "ConnectionError");
		netError._UiTitle = title;
		title._UiNetError = netError;

		UiExitGameDB exit = MainScene.Ui<UiExitGameDB>("PfUiExitGameDB", "ExitGameDB");
		exit._UiTitle = title;
		new GameObject("BackKey").AddComponent<UiBackKey>()._UiExitGameDB = exit;
	}
}
