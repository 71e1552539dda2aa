using UnityEngine;

/// <summary>
/// The device's back key (Escape): on the title screen, with nothing over it, it opens the exit
/// dialog; otherwise it goes to the race's HUD, then to the pause dialog if the HUD did not use it.
/// </summary>
public class UiBackKey : MonoBehaviour
{
	public UiExitGameDB _UiExitGameDB;
	public UiCycleHUD _UiCycleHUD;

	public void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		UiTitle title = _UiExitGameDB._UiTitle;
		if (title._Ready && title.enabled && title.IsVisible() && !title._NotInteractive && !_UiExitGameDB.IsVisible()
			&& UiInterface._GlobalExclusiveInt == null && !title.IsMathBlasterPageVisible() && !title.pIsHighScoresVisible)
		{
			title.SetInteractive(false);
			title.ShowButtons(false);
			_UiExitGameDB.SetVisibility(true);
		}
		else if (!_UiCycleHUD.OnBackButtonPressed())
		{
			_UiCycleHUD._UiPauseDB.OnBackButtonPressed();
		}
	}
}
