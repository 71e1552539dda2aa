/*
 * Tutorial message dialog over the cycle HUD. Show sets the text, picks an optional item to
 * highlight, and places the OK button and message in either a compact layout or their original
 * positions. Showing or hiding also pauses or resumes the game, toggles HUD interactivity and
 * cursor auto-hide, and starts or stops flashing on the listed HUD buttons. The OK button asks the
 * game manager to start the tutorial stage.
 */
using System;
using UnityEngine;

public class UiTutorialDB : UiInterface
{
	public Vector2 _SmallScale;
	public Vector2 _SmallBtnOKPosition;
	public Vector2 _SmallTxtMessagePosition;
	
	public UiCycleHUD _UiCycleHUD;

	private UiItem mBtnOK;
	private UiItem mTxtMessage;
	private UiItem mItem;
	private String[] mFlashItems;
	
	private Vector2 mOriginalBtnOKPosition;
	private Vector2 mOriginalTxtMessagePosition;
	
	public override void Initialize()
	{
		base.Initialize();
		
		mBtnOK = FindItem("BtnOK");
		mTxtMessage = FindItem("TxtMessage");
		
		// The original positions are captured once here so that Show can restore them after a
		// compact layout has been used.
		mOriginalBtnOKPosition = mBtnOK.GetPosition();
		mOriginalTxtMessagePosition = mTxtMessage.GetPosition();
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		
		if (item == mBtnOK)
		{
			CycleGameManager.pInstance.StartTutorialStage();
		}
		
		MarkInputProcessed();
	}
	
	public void Show(String text, String uiItem, String[] flashItems)
	{
		mTxtMessage.SetText(text);
		
		if (!string.IsNullOrEmpty(uiItem))
		{
			mItem = FindItem(uiItem);
		}
		else
		{
			mItem = null;
		}
		mFlashItems = flashItems;
		
		// With no item to highlight, the compact positions set in the inspector are used.
		if (mItem == null)
		{
			mBtnOK.SetPosition(_SmallBtnOKPosition.x, _SmallBtnOKPosition.y);
			mTxtMessage.SetPosition(_SmallTxtMessagePosition.x, _SmallTxtMessagePosition.y);
		}
        else
        {
            mBtnOK.SetPosition(mOriginalBtnOKPosition.x, mOriginalBtnOKPosition.y);
            mTxtMessage.SetPosition(mOriginalTxtMessagePosition.x, mOriginalTxtMessagePosition.y);
        }
		
		Show(true);
	}
	
	public override void Show(bool t)
	{
		base.Show(t);
		ControlVisibility(t);
		// Pausing follows visibility, so hiding the dialog resumes the game.
		CycleGameManager.pInstance.PauseGame(t);
	}
	
	public void ControlVisibility(bool t)
	{
		_UiCycleHUD.SetInteractive(!t);
		
		UiCursorManager.SetAutoHide(!t);
		
		if (!t)
		{
			UiCursorManager.SetHoverAutoHide(true);
			UiCursorManager.pCursorManager.mHideCursorTimer = 0.0f;
		}
		
		// mFlashItems and mItem keep the values from the last Show, so hiding stops and hides the
		// same items that showing started.
		if (mFlashItems != null)
		{
			foreach (String flashItem in mFlashItems)
			{
				UiButton uiButton = (UiButton)_UiCycleHUD.FindItem(flashItem);
		
				// Names that match no HUD button are skipped.
				if (uiButton != null)
				{
					if (t)
					{
						uiButton.StartFlashing(0.5f, -1, true);
					}
					else
					{
						uiButton.StopFlashing();
					}
				}
			}
		}
		
		if (mItem != null)
		{
			mItem.SetVisibility(t);
		}
	}
}
