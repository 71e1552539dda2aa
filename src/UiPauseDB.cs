/*
 * Pause dialog over the cycle HUD with four buttons that resume play, quit to the title, open help
 * or open the store. Initialize must run before any click or back press, because it looks up the
 * button items by name. The quit path is shared by the Quit button, the back button and
 * QuitToMainMenu. The store path disables this dialog until the store reports back through
 * OnIAPClosed.
 */
using UnityEngine;

public class UiPauseDB : UiInterface
{
	public UiCycleHUD _UiCycleHUD;
	
	private UiItem mBtnContinue;
	private UiItem mBtnQuit;
    private UiItem mBtnHelp;
    private UiItem mBtnStore;
	
	public override void Initialize()
	{
		base.Initialize();

		mBtnContinue = FindItem("ContinueBtn");
		mBtnQuit = FindItem("QuitBtn");
		mBtnHelp = FindItem ("HelpBtn");
		mBtnStore = FindItem("StoreBtn");
	}
	
    /// <summary>
    /// Returns true only when the back press was used to quit.
    /// </summary>
    public bool OnBackButtonPressed()
    {
        // Acts only while the dialog is shown, interactive and has its quit button visible;
        // otherwise the back press is left to other handlers.
        if (_Visible && !_NotInteractive && mBtnQuit.IsVisible())
        {
            ProcessClicked(mBtnQuit);
            return true;
        }

        return false;
    }

    public void QuitToMainMenu()
    {
        ProcessClicked(mBtnQuit);
    }

	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);

		if (item == mBtnContinue)
		{
			SetVisibility(false);

			UiCursorManager.SetAutoHide(true);
			UiCursorManager.SetHoverAutoHide(true);
			// Resetting the timer restarts the cursor's hide countdown from zero now that play
			// resumes.
			UiCursorManager.pCursorManager.mHideCursorTimer = 0.0f;
			
			CycleGameManager.pInstance.PauseGame(false);
			_UiCycleHUD._Paused = false;
			
			_UiCycleHUD.SetSkipBtnInteractive(true);
		}
		else if (item == mBtnQuit)
		{
			SetVisibility(false);
			
			// The slide duration drops to 0.01 for these two calls so the HUD snaps away almost at
			// once, and it is restored afterwards for later slides.
			float slideDuration = _UiCycleHUD._SlideDuration;
			_UiCycleHUD._SlideDuration = 0.01f;
			
			
			_UiCycleHUD.Slide(false);
			_UiCycleHUD.SlideContent(false);
			
			_UiCycleHUD._SlideDuration = slideDuration;
			
			_UiCycleHUD._Paused = false;
			_UiCycleHUD._InGameState = false;
			
			CycleGameManager.pInstance.ResetGame();
			CycleGameManager.pInstance.OnLevelReady();

			CycleGameManager.pInstance.LoadChartBoostInterstitial();

			AnalyticAgent.LogEvent("PQuit");
			_UiCycleHUD.ShowTutorialSkip(false);
			_UiCycleHUD.SetSkipBtnInteractive(true);
		}
		else if(item == mBtnHelp)
		{
			SetVisibility(false);
			_UiCycleHUD.ShowHelp();
		}
        else if (item == mBtnStore)
        {
            CycleGameManager.pInstance.PopUpStore(this.gameObject);
			// The dialog stays disabled while the store is open; it is given this object so it can
			// send OnIAPClosed back here.
			this.enabled = false;
            SetVisibility(false);
        }
		
		MarkInputProcessed();
	}

    /// <summary>
    /// Sent by the store (UiIAP) when it closes.
    /// </summary>
    private void OnIAPClosed()
    {
        this.enabled = true;
        SetVisibility(true);
    }

}
