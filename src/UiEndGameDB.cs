/*
 * Showing the dialog turns off cursor auto-hide and fills in the HUD score and the accuracy. OK
 * hides the dialog and ends the game.
 */
using UnityEngine;

// dialog to show once the game timer runs out
public class UiEndGameDB : UiInterface
{
	UiItem mBtnOK;
	UiItem mTxtScore;
	UiItem mTxtAccuracy;
	public UiCycleHUD _UiCycleHUD;	
	
	public override void Initialize()
	{
		base.Initialize();

		mBtnOK = FindItem("BtnOK");
		mTxtScore = FindItem("TxtScoreNum");	
		mTxtAccuracy = FindItem("TxtAccuracyPct");
	}

	public override void SetVisibility(bool t)
	{
		base.SetVisibility(t);

		if ( t == true )
		{
			UiCursorManager.SetAutoHide(false);
			mTxtScore.SetText(_UiCycleHUD.GetScore().ToString());
			// The "f0" format rounds to whole numbers, so 87.6 is shown as "88%".
			mTxtAccuracy.SetText(CycleGameManager.pInstance.pAccuracy.ToString("f0") + "%");
		}
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		if ( item == mBtnOK )
		{
			SetVisibility(false);
            CycleGameManager.pInstance.EndGame();
		}
	}
}
