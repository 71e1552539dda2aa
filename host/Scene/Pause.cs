// The scene's pause part: the pause dialog over the HUD; the back key reaches both.
using UnityEngine;

public static class PauseScene
{
	public static void Build(CycleGameManager gm)
	{
		UiCycleHUD hud = gm._HUDObject.GetComponent<UiCycleHUD>();
		hud._UiPauseDB = MainScene.Ui<UiPauseDB>("PfUiPauseDB", "PauseDB");
		hud._UiPauseDB._UiCycleHUD = hud;
		GameObject.Find("BackKey").GetComponent<UiBackKey>()._UiCycleHUD = hud;
	}
}
