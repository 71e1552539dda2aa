using UnityEngine;

/// <summary>
/// The device's back key (Escape): on the title screen, with nothing over it, it opens the exit
/// dialog.
/// </summary>
public class UiBackKey : MonoBehaviour
{
	public UiExitGameDB _UiExitGameDB;

	public void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		// In a race the key goes to the HUD and the pause dialog (their OnBackButtonPressed).
		UiTitle title = _UiExitGameDB._UiTitle;
		if (title._Ready && title.enabled && title.IsVisible() && !title._NotInteractive && !_UiExitGameDB.IsVisible()
			&& UiInterface._GlobalExclusiveInt == null && !title.IsMathBlasterPageVisible() && !title.pIsHighScoresVisible)
		{
			title.SetInteractive(false);
			title.ShowButtons(false);
			_UiExitGameDB.SetVisibility(true);
		}
	}
}
