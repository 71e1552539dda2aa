/*
 * Offline high-score dialog. Showing it with a caller fills the list through the sibling menu
 * component and takes exclusivity, and hiding it releases exclusivity. OK or CloseBtn hides the
 * dialog and sends OnHighScoresDone to that caller.
 */
using UnityEngine;

public class UiHighScoresOffline : UiInterface
{
	UiItem mBtnOK;
	
	GameObject mCaller = null;
	
	public override void Initialize()
	{
		base.Initialize();
		mBtnOK = FindItem("BtnOK");
	}
	
	public void SetVisibility(GameObject inCaller, bool t) 
	{
		mCaller = inCaller;
		base.SetVisibility(t);

		if (t == true) 
		{
			gameObject.GetComponent<UiHighScoresMenuOffline>().SetScores();
			UiInterface.SetExclusive(this, CycleGameManager.pInstance._MaskTexture);
		}
		else
		{
			UiInterface.SetExclusive(null, null);
		}
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		if ( (item == mBtnOK) || (item.GetName() == "CloseBtn") )
		{
			UiInterface.SetExclusive(null, null);
			UiInterface.MarkInputProcessed();
			// This calls the one-argument base overload, so mCaller keeps the caller set when the
			// dialog was shown.
			SetVisibility(false);
			mCaller.SendMessage("OnHighScoresDone");
		}
	}

	public void CloseDialogOnOkPressed()
	{
		UiInterface.SetExclusive(null, null);
		ProcessClicked(mBtnOK);
	}
}
