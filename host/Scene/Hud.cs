// The scene's HUD part: the race's HUD (UiCycleHUD), which the game manager talks to.
using UnityEngine;

public static class HudScene
{
	public static void Build(CycleGameManager gm)
	{
		UiCycleHUD hud = MainScene.Ui<UiCycleHUD>("PfUiCycleHUD", "CycleHUD");
		hud._EventObject = gm.gameObject;
		hud._SlideDuration = 0.5f;
		gm._HUDObject = hud.gameObject;
	}
}
