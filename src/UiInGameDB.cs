/*
 * Yes/no confirmation dialog: "BtnYes" quits to the main menu through the pause dialog, "BtnNo"
 * only hides it, and every click is marked as processed.
 */
using UnityEngine;

public class UiInGameDB : UiInterface
{
	public UiPauseDB _PauseDB;

	public override void Initialize()
	{
		base.Initialize();
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		
		if (item.GetName() == "BtnNo")
		{
			SetVisibility(false);
		}
		else if (item.GetName() == "BtnYes")
		{
			_PauseDB.QuitToMainMenu();
			SetVisibility(false);
		}
		
		MarkInputProcessed();
	}
	public void CloseDB()
	{
		SetVisibility (false);
	}
}
