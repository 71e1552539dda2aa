/*
 * Title screen controller. Initialize looks up the items by name and initializes the product and
 * locale tables. Update then waits until product config, locale data, the texture swapper and the
 * game manager all report ready, and at that point it shows the buttons, swaps in localized
 * textures and hides the loading screen. Clicks lead to play, high scores, tutorial, login,
 * logout, registration, more games, store, settings or an info page. Update also shows a
 * monetization prompt after a delay whenever a static flag marks one as pending, and
 * OnPromptMsgDBOK carries out that prompt's action.
 */
using System;
using UnityEngine;
using System.Collections;

public class UiTitle : UiInterface
{
	public bool _UseAmazonLinkForMoreGames = false;
	public bool _UseNookLinkForMoreGames = false;
	public String _MBSocialURL = @"itms://itunes.apple.com/us/app/math-blaster-hyperblast/id407597983?mt=8";
	/// <summary>
	/// These three values become the first three arguments of askForReview, in the order count,
	/// start hours, repeat hours.
	/// </summary>
	public int _RateCount = 4;
	public int _RateHours = 24;
	public int _StartRateHours = 1;
	public String _RateTitle = "Having Fun!!!";
	public String _RateMsg = "If you enjoyed playing this game, would you mind taking a moment to rate it?";
	public String _RateURL_Lite = @"itms://itunes.apple.com/in/app/math-blaster-hyperblast-2/id510023687?mt=8";
	public String _RateURL_Full = @"itms://itunes.apple.com/in/app/math-blaster-hyperblast-2-hd/id510022667?mt=8";
	public String _RateURL_IphoneOnly = @"itms://itunes.apple.com/in/app/math-blaster-hyperblast-2/id517868256?mt=8";
	public UiLessonMB _LessonMenu;
	public UiHighScoresOffline _UiHighScoresOffline;
	/// <summary>
	/// Each *ID field selects a localized string from StringTable, and the paired String field is
	/// passed along as fallback text.
	/// </summary>
	public String _YesMsg = "Rate It Now";
	public int _YesMsgID = 10046;
	public String _NotNowMsg = "Remind Me Later ";
	public int _NotNowMsgID = 10047;
	public String _NeverMsg = "Never";
	public int _NeverMsgID = 10048;

	public int _RateTitleID;
	public int _RateMsgID;

	public String _NoNetworkTitleMsg = "Connection Error!";
	public int _NoNetworkTitleMsgID = 10049;
	public String _NoNetworkMsg = "No internet connection detected.";
	public int _NoNetworkMsgID = 10050;

	public UiConnectionError _UiNetError;
	public UiLogIn _UiLogin;
	public UiCycleOptions _UiCycleOptions;
	public CycleGameManager _GameManager;
	
	public bool pIsUserLoggedIn
	{
		get { return mIsUserLoggedIn; }
		set { mIsUserLoggedIn = value; }
	}
	
	public bool pIsHighScoresVisible
	{
		get { return mIsHighScoresVisible; }
	}
	
	private UiItem mSplash;
	private UiItem mBtnPlay;
	private UiItem mBtnHighScores;
	private UiItem mBtnTutorial;
	private UiItem mBtnMoreGames;
	private UiItem mBtnRegistration;
	private UiItem mBtnLogin;
	private UiItem mBtnLogout;
	private UiItem mBtnInventory;
	private UiItem mHyperBlasterTitle;
	private UiItem mLoadScreen;
	private UiItem mWheelLoading;
	private UiItem mBtnStore;
	private UiItem mAniStore;
	private UiItem mBtnSettings;
	private UiItem mBtnMonsterMutt;

	// mathblater page
	private UiItem mBkgMathBlasterPage;

	private bool mRateThisAppAsked = false;
	private bool mIsUserLoggedIn = false;
	private bool mIsHighScoresVisible = false;

	/// <summary>
	/// Static, so the count survives across title instances. With a prompt Frequency of 3, attempts
	/// 0, 3 and 6 show the message and the others are skipped.
	/// </summary>
	private static int mMsgCounter = 0;
	/// <summary>
	/// True means no prompt is pending. Update considers a prompt only while this is false and sets
	/// it back to true after one attempt.
	/// </summary>
	public static bool mMsgShown = true;
	public static GameObject mGenericDB = null;
	/// <summary>
	/// Grows by frame time in Update, and only while no blocking screen is open, until it reaches
	/// mMsgDelayTime (2 seconds by default).
	/// </summary>
	public static float mMsgDelay = 0;
	public static float mMsgDelayTime = 2.0f;
	/// <summary>
	/// Filled in Update when a prompt is attempted and read later by OnPromptMsgDBOK to choose the
	/// follow-up action.
	/// </summary>
	private static PromptMsg mPromptMsg;
	private String _RatePackageNameAndroidLite = "com.LanvaNo.HyperBlast2HDFree";
	private String _RatePackageNameAndroidFull = "com.LanvaNo.HyperBlast2HD";

	/// <summary>
	/// Set once in Update, when every loading dependency reports ready.
	/// </summary>
	public bool _Ready = false;
	public string _MathBlasterLink;

	public bool _IsChartBoostMoreAppsShown = false;

	public LocaleString _NoNameSavedTxt = new LocaleString("No Internet Connection. PlayerName has not been saved.");
	
	public override void Initialize()
	{
		base.Initialize();

		mSplash = FindItem("Splash");
		mBtnPlay = FindItem("BtnPlay");
		mBtnHighScores = FindItem("BtnHighScores");
		mBtnTutorial = FindItem("BtnTutorial");
		mBtnMoreGames = FindItem("BtnMoreGames");
		mBtnRegistration = FindItem("BtnRegister");
		mBtnLogin = FindItem("BtnLogin");
		mBtnLogout = FindItem("BtnLogout");
		mBtnInventory = FindItem("BtnInventory");
		mHyperBlasterTitle = FindItem("Hyperblast Logo");
		mLoadScreen = FindItem("BkgWaitForLoad");
		mWheelLoading = FindItem("AniWaitForLoad");
		mBtnStore = FindItem("BtnStore");
		mAniStore = FindItem("AniStore");
		mBtnSettings = FindItem("BtnSettings");
		mBtnMonsterMutt = FindItem("BtnMonsterMutts");

		mBkgMathBlasterPage = FindItem("BkgMathBlasterPage");

		ProductData.Init();
		LocaleTable.Init();
	}

	public override void Start()
	{
		mBtnMoreGames.SetScaleInPixels(80, 89);
		mBtnSettings.SetScaleInPixels(60, 70);
	}
	
	public override void Update()
	{
		// Checked every frame until it passes; after that _Ready keeps the block from running
		// again.
		if (!_Ready && ProductConfig.pIsReady && LocaleData.pIsReady && LoTextureSwapper.pInstance != null && LoTextureSwapper.pInstance.pIsReady && CycleGameManager.pInstance.pCycleReady)
		{
			_Ready = true;
			ShowButtons(true);

			// Change texture based on locale
			mHyperBlasterTitle.mItemInfo._Bitmap = (Texture2D)LoTextureSwapper.GetLocalizedTexture(mHyperBlasterTitle.mItemInfo._Bitmap);
			mHyperBlasterTitle.SetVisibility(true);

			mBkgMathBlasterPage.mItemInfo._Bitmap = (Texture2D)LoTextureSwapper.GetLocalizedTexture(mBkgMathBlasterPage.mItemInfo._Bitmap);

			mLoadScreen.SetVisibility(false);
			mWheelLoading.SetVisibility(false);
		}

		// The review request is made only when neither of the alternative more-games link flags is
		// set.
		if(!_UseAmazonLinkForMoreGames && !_UseNookLinkForMoreGames)  
		{
			string rateBuildPackageName = _RatePackageNameAndroidLite;
		
			// mRateThisAppAsked makes askForReview run once per title screen instance; the plugin
			// gets the count and hour thresholds.
			if (!mRateThisAppAsked && _Ready)
			{
				mRateThisAppAsked = true;
				
				EtceteraAndroid.askForReview(_RateCount, _StartRateHours, _RateHours, StringTable.GetStringData(_RateTitleID, _RateTitle), StringTable.GetStringData(_RateMsgID, _RateMsg), rateBuildPackageName);
			}
		}

		if (!mMsgShown)
		{
			// A pending prompt waits while the options, login or registration screens, the high
			// scores, the info page or the exit dialog are open, and the delay timer is paused
			// meanwhile.
			bool ShouldNotShowMsg = (_UiCycleOptions != null && _UiCycleOptions.enabled) ||
									(_UiLogin != null && _UiLogin.IsVisible()) ||
									(_UiLogin != null && _UiLogin._RegisterUI != null && _UiLogin._RegisterUI.IsVisible()) ||
									mIsHighScoresVisible ||
									mBkgMathBlasterPage.IsVisible() ||
									UiExitGameDB._IsExitDBOpen
									;
		
			if (!ShouldNotShowMsg)
			{
				if (mMsgDelay >= mMsgDelayTime)
				{
					mPromptMsg = MonetizationData.GetMonetizationMessagePrompt();
		                
					if (mPromptMsg != null)
					{
						// Example: with Frequency 2, the prompt shows at counter values 0, 2 and
						// 4.
						if(mMsgCounter%mPromptMsg.Frequency == 0)
						{
							// Type 3 appears only when no user name is remembered in PlayerPrefs
							// and no user id is set; every other type appears whenever the
							// frequency check passes.
							if (mPromptMsg.actionType == 3)		//3 for transfer
							{
								if (!PlayerPrefs.HasKey("REM_USER_NAME")) // Check if registration is already been complete
								{
									if (UserInfo.pInstance == null || UserInfo.pInstance.UserID == null) 
									{
										// show popup if user is not logged in
										ShowPromptMsgDB(mPromptMsg.message, gameObject);
									}
								}
							}
							else
							{
								ShowPromptMsgDB(mPromptMsg.message, gameObject);
							}
						}
						
					}
					else
					{
						UtDebug.Log("PromptMsg is null");
					}

		        	// The pending flag is cleared and the counter advanced even when the prompt
		        	// was null or skipped, so each pending request gets exactly one attempt.
		        	mMsgShown = true;
					mMsgCounter++;
				}
				else
				{
					mMsgDelay += Time.deltaTime;
				}
			}
		}

		base.Update();
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		
		if (item == mBtnPlay)
		{
			// Stops this component's Update while the coroutine decides whether to start the game.
			this.enabled = false;
			StartCoroutine (CheckAvatarDisplayName ());
		}
		else if (item == mBtnHighScores)
		{
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				// Hides every child of the splash item along with the buttons; OnHighScoresDone
				// reverses both.
				for (int i = 0; i < mSplash.GetNumChildren(); i++)
				{
					mSplash.FindChildItemAt(i).SetVisibility(false);
				}
				ShowButtons(false);
				mIsHighScoresVisible = true;

				// A logged-in user gets the friends page of the online high scores; anyone else
				// gets the offline high scores interface, with this object passed as its owner.
				if (UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
				{
					HighScores.LaunchHighScoresMenu(eLaunchPage.FriendsPage, gameObject);
				}
				else
				{
					_UiHighScoresOffline.SetVisibility(gameObject, true);
				}
			}
			else
			{
				UtUtilities.Alert(UiLogIn.GetStrings()._NoNetworkTitleMsg.GetLocalizedString(), UiLogIn.GetStrings()._NoNetworkMsg.GetLocalizedString());
			}
		}
		else if (item == mBtnTutorial)
		{
			this.enabled = false;
			CycleGameManager.pInstance.StartTutorial(_LessonMenu, false);
		}
		else if (item == mBtnLogin)
		{
			Show (false);
			_UiLogin.Show(true);
		}
		else if (item == mBtnLogout)
		{
			// Clears the user id and display name and reinitializes the per-user data. Then, with
			// mIsUserLoggedIn false, ShowButtons shows Login in place of Logout.
			ResetUserInfo();
			CycleGameManager.pInstance.InitUserBasedPersistanceData();
			mIsUserLoggedIn = false;
			ShowButtons(true);
		}
		else if (item == mBtnRegistration)
		{
			RegisterUI (this);
		}
		else if (item == mBtnMoreGames)
		{
			AnalyticAgent.LogEvent("MoGms");
			
			// Offline, only an alert is shown; the analytics event above is logged either way.
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				// The alternative link flags take priority in this order, and the default opens a
				// market search.
				if (_UseAmazonLinkForMoreGames)
				{
					Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&node=2350149011&field-brandtextbin=Knowledge%20Adventure");
				}
				else if (_UseNookLinkForMoreGames)
				{
					Application.OpenURL("http://www.barnesandnoble.com/c/lanvano");
				}
				else
				{
					Application.OpenURL("market://search?q=pub:LanvaNo, Inc.");
				}
			}
			else
			{
				UtUtilities.Alert(StringTable.GetStringData(_NoNetworkTitleMsgID, _NoNetworkTitleMsg), StringTable.GetStringData(_NoNetworkMsgID, _NoNetworkMsg));
			}
		}
		else if (item == mBtnStore)
		{
			// The title hides and disables itself, and the store is given this object to report
			// back to, which leads to OnIAPClosed.
			SetVisibility(false);
			this.enabled = false;
			EnableStore(this.gameObject);
		}
		else if (item.GetName() == "MathBlasterTitle")
		{
			// The info page opens only when a link is configured, and clicking the page itself
			// hides it again.
			if (_MathBlasterLink != string.Empty)
			{
				string url = RsResourceManager.ResolveURL(_MathBlasterLink);
				string language = UtUtilities.GetLocaleLanguageV2();

				if (language != "en-US" && language != string.Empty)
				{
					url = url.Replace("en-US", language);
				}	

				mBkgMathBlasterPage.SetVisibility(true);
			} 
		}
		else if (item == mBtnSettings)
		{
			// Settings open by enabling the options component, and Update treats the options as
			// open for as long as it stays enabled.
			if (_UiCycleOptions != null)
				_UiCycleOptions.enabled = true;
		}
		else if (item == mBkgMathBlasterPage)
		{
			mBkgMathBlasterPage.SetVisibility(false);
		}
	}

	public bool IsMathBlasterPageVisible()
	{
		return mBkgMathBlasterPage.IsVisible();
	}

	/// <summary>
	/// Clears the flag that records whether the more-apps view is showing, as DidFinishMoreApps
	/// also does.
	/// </summary>
	private void DidFailToLoadMoreApps()
	{
		_IsChartBoostMoreAppsShown = false;
	}

	private void DidFinishMoreApps()
	{
		_IsChartBoostMoreAppsShown = false;
	}
	
	/// <summary>
	/// Hides the title and shows the registration screen with master as its master dialog. Returns
	/// that registration interface, or null when the login screen has none.
	/// </summary>
	public UiInterface RegisterUI(UiInterface master)
	{
		Show (false);
		_UiLogin.ShowRegisterUI(true);
		if (_UiLogin._RegisterUI != null)
		{
			_UiLogin._RegisterUI.SetMasterDB(master);
			return _UiLogin._RegisterUI;
		}
		else
			return null;
	}
	
	public void OnHighScoresDone()
	{
		for (int i = 0; i < mSplash.GetNumChildren(); i++)
		{
			mSplash.FindChildItemAt(i).SetVisibility(true);
		}
		ShowButtons(true);
		mIsHighScoresVisible = false;
	}
	
	public void ShowButtons(bool isVisible)
	{
		mBtnPlay.SetVisibility(isVisible);
		mBtnHighScores.SetVisibility(isVisible);
		mBtnTutorial.SetVisibility(isVisible);
		mBtnMoreGames.SetVisibility(isVisible);
		mBtnRegistration.SetVisibility(isVisible);
		// With isVisible true, exactly one of Login and Logout appears, chosen by mIsUserLoggedIn;
		// with it false, both are hidden.
		mBtnLogin.SetVisibility(isVisible? !mIsUserLoggedIn: false);
		mBtnLogout.SetVisibility(isVisible? mIsUserLoggedIn: false);
		mBtnSettings.SetVisibility(isVisible);
		mAniStore.SetVisibility(isVisible);
	}

    public UiIAP EnableStore(GameObject msgObject)
    {
		// Marks the store as visible on the game manager before the store exists.
		_GameManager._IsStoreVisible = true;

        // Each call creates a new store instance from the PfUiIAP resource. Its _MessageObject is
        // the object it reports back to, and that is how OnIAPClosed reaches the caller.
        GameObject storeObject = (GameObject)Instantiate(RsResourceManager.LoadAssetFromResources("PfUiIAP") as GameObject);
        UiIAP IAPInt = storeObject.GetComponent<UiIAP>();
        IAPInt._MessageObject = msgObject;
        
        return IAPInt;
    }
	

	public void ResetUserInfo()
	{
		if (UserInfo.pInstance != null)
		{
			UserInfo.pInstance.UserID = null;
		}
		UserInfo.pDisplayName = string.Empty;
	}

	/// <summary>
	/// Static so that Update can call it. The created dialog is kept in mGenericDB so that
	/// OnPromptMsgDBClose can destroy it.
	/// </summary>
	public static void ShowPromptMsgDB(string inMessage, GameObject inCallbackObj)
	{
		mGenericDB = (GameObject)Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
		mGenericDB.name = "Hyper Blaster";
        UiGenericDB uiGenericDb = mGenericDB.GetComponent<UiGenericDB>();
		// The dialog is made exclusive and masked with the game manager's texture;
		// OnPromptMsgDBClose undoes this with SetExclusive(null, null).
		SetExclusive(uiGenericDb, CycleGameManager.pInstance._MaskTexture);
		uiGenericDb.SetButtonVisibility(false, false, true, true);
		uiGenericDb._MessageObject = inCallbackObj;
		// The dialog's OK and close buttons send these method names to inCallbackObj, which is the
		// title screen when the call comes from Update.
		uiGenericDb._OKMessage = "OnPromptMsgDBOK";
		uiGenericDb._CloseMessage = "OnPromptMsgDBClose";
		uiGenericDb.SetText(inMessage, false);
	}

	public void OnPromptMsgDBClose()
	{
		Destroy (mGenericDB);
		SetDisabled(false);
		SetExclusive(null, null);
	}

	public void OnPromptMsgDBOK()
	{
		// The dialog closes first, and then the stored prompt's action type decides what follows:
		// types 1 and 4 open the action URL, type 2 opens the store the same way the Store button
		// does, and type 3 starts registration unless a user name is remembered.
		OnPromptMsgDBClose ();

		if (mPromptMsg != null)
		{
			AnalyticAgent.LogEvent("MonetizeMsg", "Type:"+mPromptMsg.actionType);
			
			if (mPromptMsg.actionType == 1) // open url
			{
				Application.OpenURL(mPromptMsg.action);
			}
			else if (mPromptMsg.actionType == 2) // open store
			{
				SetVisibility(false);
				this.enabled = false;
				EnableStore(this.gameObject);
			}
	        else if(mPromptMsg.actionType == 3) // start registration for avatar transfer
	        {
	            if (!PlayerPrefs.HasKey("REM_USER_NAME")) // Check if registration is already been complete   
	            {
					RegisterUI(this);
				}
	        }
	        else if (mPromptMsg.actionType == 4)
	        {
	           Application.OpenURL(mPromptMsg.action);
	        }
			else
			{
				UtDebug.LogError("Invalid Action Type!!!");
			}
			AnalyticAgent.LogEvent("TransferURL", "Action:"+mPromptMsg.actionType);
		}
	}
	
	public IEnumerator CheckAvatarDisplayName()
	{	
		bool nameNotSaved = false;

		// The name check runs only online, with a logged-in user and ready user info; in every
		// other case the game starts at once.
		if(Application.internetReachability != NetworkReachability.NotReachable && pIsUserLoggedIn && UserInfo.pIsReady)
		{		
			if(string.IsNullOrEmpty(UserInfo.pDisplayName))
			{
				GameObject uiUserNameSelect = Instantiate(RsResourceManager.LoadAssetFromResources("PfUiUsername")) as GameObject;
				
				UiUsernameMain usernameMain = (UiUsernameMain)uiUserNameSelect.GetComponent("UiUsernameMain");
				UiItem closeBtn = usernameMain.FindItem("CloseBtn");
				closeBtn.SetVisibility(false);

				// Waits one frame at a time until the username screen reports a choice. The close
				// button was hidden just above, so that screen offers no way out.
				while(!usernameMain.IsUsernameSelected())
				{
					yield return 0;
				}

				// If the name is still empty, a notice is shown instead of starting the game, with
				// this object as its target; OnDBClose below starts the game.
				if(string.IsNullOrEmpty(UserInfo.pDisplayName))
				{
					UiLogIn.ShowDB(_NoNameSavedTxt.GetLocalizedString(), gameObject);
					nameNotSaved = true;					
				}

				Destroy(uiUserNameSelect);
			}	
		}

		if (!nameNotSaved)
		{
			_GameManager.PlayGame();
			_GameManager.ResetCycleOrientaion();
		}
	}
	
	public void OnDBClose()
	{
		UiLogIn.pInstance.OnDBClose();
		_GameManager.PlayGame();
		_GameManager.ResetCycleOrientaion();
	}

    /// <summary>
    /// Called back by a store opened from this screen; re-enables and shows the title that the
    /// Store button hid.
    /// </summary>
    public void OnIAPClosed()
    {
        this.enabled = true;
        SetVisibility(true);
    }
}
