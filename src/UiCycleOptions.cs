/*
 * Options screen with sound toggles saved to PlayerPrefs, a credit counter, credit sync, a hidden
 * restore-purchases button and a terms link. OnEnable takes exclusivity and moves guest coins
 * under the user's key. Update steps the displayed count toward a target by COIN_INC each frame.
 * Sync animates the credits down to zero and sends them to SetGameCurrency. ServiceEventHandler
 * then clears the stored coins on success, or restores the display and the button on error. Close
 * is ignored while a service call is pending.
 */
using UnityEngine;

public class UiCycleOptions : UiInterface
{
	UiItem mBtnSyncCredits = null;
	UiToggleButton mBtnSFX = null;
	UiToggleButton mBtnMusic = null;
	UiItem mBtnClose = null;
	UiItem mTxtCredits = null;
	private UiItem mBtnRestorePurchases = null;
	private UiItem mBtnTermsConditions = null;
	/// <summary>
	/// The displayed count and its target. Update moves the first toward the second.
	/// </summary>
	int mTotalCoinsAniCount = 0;
	int mTotalCoinsAniCountTarget = 0;
	int COIN_INC = 2;
	bool mIsSyncingCredits = false;
	/// <summary>
	/// Cleared by any non-final service event and set again when SET_GAME_CURRENCY completes or
	/// fails.
	/// </summary>
	bool mWebServiceCompleted = true;
	
	public Vector2 _CircularButtonScale = new Vector2(70, 80);

	static GameObject mGenericDB = null;

	public bool pIsSyncingCredits { get {return mIsSyncingCredits;}}
	
	public override void Initialize()
	{
		base.Initialize();
		mBtnSyncCredits = FindItem("BtnSyncCredits");
		mBtnSFX = (UiToggleButton)FindItem("BtnSFX");
		mBtnMusic = (UiToggleButton)FindItem("BtnMusic");
		mBtnClose = FindItem("BtnClose");
		mTxtCredits = FindItem("TxtCredits").FindChildItem("TxtCreditsAmount");
		mBtnRestorePurchases = FindItem("BtnRestore");
		mBtnTermsConditions = FindItem("BtnTandC");

		// Keys are prefixed with the user ID when one exists. A missing key reads as "True", and
		// stored values are the True/False strings written by ProcessClicked.
		if((UserInfo.pInstance != null) && (UserInfo.pInstance.UserID != null))
		{
			mBtnSFX.SetStateUp(bool.Parse(PlayerPrefs.GetString(UserInfo.pInstance.UserID + "SFXOn", bool.TrueString)));
			mBtnMusic.SetStateUp(bool.Parse(PlayerPrefs.GetString(UserInfo.pInstance.UserID + "MusicOn", bool.TrueString)));
		}
		else
		{
			mBtnSFX.SetStateUp(bool.Parse(PlayerPrefs.GetString("SFXOn", bool.TrueString)));
			mBtnMusic.SetStateUp(bool.Parse(PlayerPrefs.GetString("MusicOn", bool.TrueString)));
		}
	}
	
	public void OnEnable()
	{
		// set UI Buttons sizes to _CircularButtonScale
		mBtnSFX.SetScaleInPixels(_CircularButtonScale.x, _CircularButtonScale.y);
		mBtnMusic.SetScaleInPixels(_CircularButtonScale.x, _CircularButtonScale.y);
		mBtnSyncCredits.SetScaleInPixels(_CircularButtonScale.x, _CircularButtonScale.y);

		UiInterface.SetExclusive(this, CycleGameManager.pInstance._MaskTexture);

		// Example: 5 credits gained plus 10 guest coins gives 15, which is stored under the user's
		// key while the guest key is zeroed. From and target are equal, so the counter shows 15
		// without animating.
		int totalCoins = UiReward.CreditsGained();
		if((UserInfo.pInstance != null) && (UserInfo.pInstance.UserID != null))
		{
			totalCoins += PlayerPrefs.GetInt("Coins");
			// Move any existing credits from local data to generic data
			PlayerPrefs.SetInt("Coins", 0);
			PlayerPrefs.SetInt(UserInfo.pInstance.UserID + "Coins", totalCoins);
		}

		StartCoinAnimate(totalCoins, totalCoins);

		// Sync is enabled only when there are credits and the title screen reports a logged-in
		// user.
		if(totalCoins != 0)
		{
			if(CycleGameManager.pInstance._UiTitle.pIsUserLoggedIn)
				mBtnSyncCredits.SetDisabled(false);
			else
				mBtnSyncCredits.SetDisabled(true);
		}
		else
		{
			mBtnSyncCredits.SetDisabled(true);
		}
		
		// forever hidden
		mBtnRestorePurchases.SetVisibility(false);
	}
	
	public void OnDisable()
	{
		UiInterface.SetExclusive(null, null);
	}
	
	public override void ProcessClicked(UiItem inItem)
	{
		base.ProcessClicked (inItem);
		
		if(inItem == mBtnSyncCredits)
		{
			if(!(Application.internetReachability == NetworkReachability.NotReachable))
			{
				// Stays true until Update sees the counter reach its target.
				mIsSyncingCredits = true;
				
				int creditGained = UiReward.CreditsGained();
				
				// The counter animates from the gained credits down to 0 while the full amount is
				// sent. The button stays disabled unless the service reports an error.
				StartCoinAnimate(creditGained, 0);
				AddMoney(creditGained);
				
				mBtnSyncCredits.SetDisabled(true);
			}
			else
			{
				UtUtilities.Alert(UiLogIn.GetStrings()._NoNetworkTitleMsg.GetLocalizedString(), UiLogIn.GetStrings()._NoNetworkMsg.GetLocalizedString());
			}
		}
		else if(inItem == mBtnSFX)
		{
			// The toggle's up state is saved as its string. Muting is the inverse of that state.
			if((UserInfo.pInstance != null) && (UserInfo.pInstance.UserID != null))
				PlayerPrefs.SetString(UserInfo.pInstance.UserID + "SFXOn", mBtnSFX.mIsUp.ToString());
			else
				PlayerPrefs.SetString("SFXOn", mBtnSFX.mIsUp.ToString());
			MuteSFXs(!mBtnSFX.mIsUp);
		}
		else if(inItem == mBtnMusic)
		{
			if((UserInfo.pInstance != null) && (UserInfo.pInstance.UserID != null))
				PlayerPrefs.SetString(UserInfo.pInstance.UserID + "MusicOn", mBtnMusic.mIsUp.ToString());
			else
				PlayerPrefs.SetString("MusicOn", mBtnMusic.mIsUp.ToString());
			MuteSounds(!mBtnMusic.mIsUp);
		}
		else if(inItem == mBtnClose)
		{
			// Disabling the component triggers OnDisable, which releases exclusivity.
			if(mWebServiceCompleted)
				enabled = false;
		}
		else if(inItem == mBtnRestorePurchases)
		{
			if(!Application.isEditor && !(Application.internetReachability == NetworkReachability.NotReachable))
			{
				if(IAPManager.pInstance != null)
				{
					IAPManager.pInstance.RestorePurchases();
					// Input stays blocked until one of the restore callbacks calls
					// ShowLoading(false).
					ShowLoading(true);
				}
			}
			else
			{
				UtUtilities.Alert(UiLogIn.GetStrings()._NoNetworkTitleMsg.GetLocalizedString(), UiLogIn.GetStrings()._NoNetworkMsg.GetLocalizedString());
			}
		}
		else if(inItem == mBtnTermsConditions)
		{
			if(!Application.isEditor && !(Application.internetReachability == NetworkReachability.NotReachable))
				Application.OpenURL("http://www.kidsgame.example/privacy.aspx");
			else
				UtUtilities.Alert(UiLogIn.GetStrings()._NoNetworkTitleMsg.GetLocalizedString(), UiLogIn.GetStrings()._NoNetworkMsg.GetLocalizedString());
		}
	}
	
	public void CloseBtnPressed()
	{
		// Close goes through ProcessClicked, so it is still ignored (and the screen kept
		// exclusive) while a web call is pending.
		if(mWebServiceCompleted)
			UiInterface.SetExclusive(null, null);
		ProcessClicked(mBtnClose);
	}

	void ShowLoading(bool show)
	{
		SetInteractive(!show);
	}

	void OnRestoreTransactionsSuccess()
	{
		mBtnRestorePurchases.SetDisabled(true);
		// Either result dialog closes through OnRestoreDBClose, which takes exclusivity back for
		// this screen.
		IAPManager.pInstance.ShowIAPPurchaseGenericDB(IAPManager.pInstance._RestoreSuccessMsg.GetLocalizedString(),
		                                              "OnRestoreDBClose", gameObject);
		ShowLoading(false);
	}

	void OnRestoreTransactionsFailed(string error)
	{
		IAPManager.pInstance.ShowIAPPurchaseGenericDB(IAPManager.pInstance._RestoreFailedMsg.GetLocalizedString(),
		                                              "OnRestoreDBClose", gameObject);
		ShowLoading(false);
	}

	public void OnRestoreDBClose()
	{
		IAPManager.pInstance.OnIAPDBClose();
		SetExclusive(this, CycleGameManager.pInstance._MaskTexture);
		
	}

	public void MuteSFXs(bool mute)
	{
		SnChannel.MutePool("SFX_Pool", mute);
		SnChannel.MutePool("SFX_Time", mute);
		SnChannel.MutePool("HUD_Pool", mute);
		SnChannel.MutePool("DEFAULT_POOL", mute);
	}
	
	public void MuteSounds(bool mute)
	{
		SnChannel.MutePool("Music_Pool", mute);
	}
	
	public void RefreshCreditsData(int totalCoins)
	{
		mTxtCredits.SetText("" + totalCoins);
	}
	
	/// <summary>
	/// Example counting 15 down to 0: 13, 11, 9, 7, 5, 3, 1. Then the gap of 1 is below COIN_INC,
	/// so the count snaps to 0.
	/// </summary>
	public override void Update()
	{
		base.Update();
		
		if((mTotalCoinsAniCount != mTotalCoinsAniCountTarget))
		{
			if(Mathf.Abs(mTotalCoinsAniCount - mTotalCoinsAniCountTarget) < COIN_INC)
			{
				mTotalCoinsAniCount = mTotalCoinsAniCountTarget;
				RefreshCreditsData(mTotalCoinsAniCount);
			}
			else if(mTotalCoinsAniCount > mTotalCoinsAniCountTarget)
			{
				mTotalCoinsAniCount -= COIN_INC;
				RefreshCreditsData(mTotalCoinsAniCount);
			}
			else if(mTotalCoinsAniCount < mTotalCoinsAniCountTarget)
			{
				mTotalCoinsAniCount += COIN_INC;
				RefreshCreditsData(mTotalCoinsAniCount);
			}
		}
		else
		{
			mIsSyncingCredits = false;
		}
	}
	
	void StartCoinAnimate(int fromVal, int toVal)
	{
		mTotalCoinsAniCount = fromVal;
		mTotalCoinsAniCountTarget = toVal;
		RefreshCreditsData(mTotalCoinsAniCount);
	}
	
	/// <summary>
	/// Any event other than COMPLETE or ERROR marks the call as pending and returns. On success the
	/// label and the user's stored coins become 0. On error the counter animates from its current
	/// value back up to the gained credits, sync is re-enabled and an error dialog is shown.
	/// </summary>
	void ServiceEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, System.Object inObject, System.Object inUserData)
	{
		if(inEvent != WsServiceEvent.COMPLETE && inEvent != WsServiceEvent.ERROR)
		{
			mWebServiceCompleted = false;
			return;
		}
		
		switch(inType)
		{
		case WsServiceType.SET_GAME_CURRENCY:
			mWebServiceCompleted = true;
			switch(inEvent)
			{
			case WsServiceEvent.COMPLETE:
				mTxtCredits.SetText("" + 0);
				if((UserInfo.pInstance != null) && (UserInfo.pInstance.UserID != null))
					PlayerPrefs.SetInt(UserInfo.pInstance.UserID + "Coins", 0);
				break;
			case WsServiceEvent.ERROR:
				UtDebug.LogError("WEB SERVICE CALL SetGameCurrency FAILED!!!");
				int totalCoins = UiReward.CreditsGained();
				StartCoinAnimate(mTotalCoinsAniCount, totalCoins);
				mBtnSyncCredits.SetDisabled(false);
				ShowDB("Error", CycleGameManager.pInstance._SyncErrMsg._Text, gameObject);
				break;
			}
			break;
		}
	}
	
	void AddMoney(int money)
	{
		WsWebService.SetGameCurrency(money, new WsServiceEventHandler(ServiceEventHandler), null);
	}

	public static void ShowDB(string name, string inMessage, 
	                                     GameObject inCallbackObj)
	{
		// Only one dialog reference is kept in the static field, so a second call replaces it. OK
		// sends OnDBClose to inCallbackObj.
		mGenericDB = (GameObject)GameObject.Instantiate(
			(GameObject)RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
		mGenericDB.name = name;
		UiGenericDB uiGenericDB = mGenericDB.GetComponent<UiGenericDB>();
		UiInterface.SetExclusive(uiGenericDB, CycleGameManager.pInstance._MaskTexture);
		uiGenericDB.SetButtonVisibility(false, false, true, false);
		uiGenericDB._MessageObject = inCallbackObj;
		uiGenericDB._OKMessage = "OnDBClose";
		uiGenericDB.SetText(inMessage, false);
	}

	/// <summary>
	/// Destroys the dialog stored by ShowDB and gives exclusivity back to this screen.
	/// </summary>
	public void OnDBClose()
	{
		UnityEngine.Object.Destroy(mGenericDB);
		UiInterface.SetExclusive(this, CycleGameManager.pInstance._MaskTexture);
	}
}
