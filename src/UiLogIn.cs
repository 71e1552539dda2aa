/*
 * Runs the parent login screen. On start it waits for ProductConfig, restores any remembered
 * credentials from PlayerPrefs (stored TripleDES-encrypted with ProductConfig.pSecret) and may log
 * in again on its own. A login click checks the email, saves or removes the remembered pair and
 * calls WsWebService.LoginParent; the reply arrives in ServiceLoginEventHandler, which opens the
 * child login screen on success. Static fields keep the user name, password, locale, device id and
 * ParentLoginInfo across screens, and ShowDB and OnDBClose share one static message box. The
 * Show*UI methods build each sub-screen from a Resources prefab when shown and destroy it when
 * hidden.
 */
using System;
using System.Collections;
using UnityEngine;

public class UiLogIn : UiInterface
{
	public UiChildLogIn _ChildLoginUI;

	public UiRegister _RegisterUI;

	public UiAddChild _AddChildUi;

	public UiAuthorize _Authorize;

	public UiPasswordRecover _PasswordRecoverUi;

	public int _EmailMaxCharCount = 30;

	public int _PasswordMaxCharCount = 20;

	public LoginStrings _Strings;

	public UiTitle _MainMenu;

	/// <summary>
	/// Last login reply. It is static, so it outlives this screen and lets
	/// WaitForProductConfigFinish decide whether to log in again.
	/// </summary>
	private static ParentLoginInfo mParentInfo;

	private UiEditBox mTxtEmail;

	private UiEditBox mTxtPassword;

	private static string mUserName = string.Empty;

	private static string mPassword = string.Empty;

	/// <summary>
	/// Set in Start. pInstance and GetStrings return null before that.
	/// </summary>
	private static UiLogIn mInstance;

	private static string mLocale = "en-US";

	/// <summary>
	/// Default device id. Start replaces it only on iPhone, with GetUniqueId.
	/// </summary>
	private static string mMacAddress = "KAI_MAC_03";

	public UiToggleButton mBtnRememberMe;

	/// <summary>
	/// The single shared message box. A second ShowDB call before OnDBClose replaces this
	/// reference.
	/// </summary>
	public static GameObject mGenericDB;

	public static string pParentAPIKey;

	public static UiChildLogIn.ChildData pCurrentChildData;

	private float mFocusPointY;

	private float mPageDefaultY;

	private int mCurrentSide;

	private float KEYBOARD_MIN_OFFSET = 30f;

	private float PAGE_MOVE_SPEED = 10f;

	private float KEYBOARD_TOP_OFFSET = 25f;

	public static UiLogIn pInstance
	{
		get
		{
			return UiLogIn.mInstance;
		}
	}

	public static ParentLoginInfo pParentInfo
	{
		get
		{
			return UiLogIn.mParentInfo;
		}
		set
		{
			UiLogIn.mParentInfo = value;
		}
	}

	public static string pLocale
	{
		get
		{
			return UiLogIn.mLocale;
		}
	}

	public static string pUserName
	{
		get
		{
			return UiLogIn.mUserName;
		}
	}

	public static string pPassword
	{
		get
		{
			return UiLogIn.mPassword;
		}
	}

	public static string pMacAddress
	{
		get
		{
			return UiLogIn.mMacAddress;
		}
	}

	public override void Start()
	{
		base.Start();
		// Set first so anything that reaches GetStrings through pInstance finds this screen.
		UiLogIn.mInstance = this;
		// Input stays off until WaitForProductConfigFinish has restored the fields and decided
		// whether to log in.
		base.SetDisabled(true);
		ProductConfig.Init();
		// Other platforms keep the en-US locale and the default device id.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			UiLogIn.mLocale = UtUtilities.GetLocaleLanguageV2();
			UiLogIn.mMacAddress = this.GetUniqueId();
			UtDebug.Log("Locale string : " + UiLogIn.mLocale);
		}
		this.mTxtEmail = (UiEditBox)base.FindItem("TxtLoginEmail");
		this.mTxtPassword = (UiEditBox)base.FindItem("TxtLoginPassword");
		this.mBtnRememberMe = (UiToggleButton)base.FindItem("BtnRememberMe");
		// The coroutine runs right away up to its first yield, so the edit boxes are looked up
		// before this call.
		base.StartCoroutine(this.WaitForProductConfigFinish());
		this.mTxtPassword.SetMaxNumCharacters(this._PasswordMaxCharCount);
		this.mTxtEmail.SetMaxNumCharacters(this._EmailMaxCharCount);
	}

	private string GetUniqueId()
	{
		// Device id is the API key joined to the platform unique id, encrypted with the product
		// secret. It therefore needs ProductConfig.Init to have run.
		return TripleDES.EncryptUnicode(ProductConfig.pApiKey + UtUtilities.GetUniqueID(), ProductConfig.pSecret);
	}

	private IEnumerator WaitForProductConfigFinish()
	{
		// Polls once per frame; the secret used to decrypt below must be ready first.
		while (!ProductConfig.pIsReady)
		{
			yield return 0;
		}
		if (PlayerPrefs.HasKey("REM_USER_NAME"))
		{
			// If either decryption throws, both values are cleared, so the fields come up empty.
			try
			{
				UiLogIn.mUserName = TripleDES.DecryptUnicode(PlayerPrefs.GetString("REM_USER_NAME"), ProductConfig.pSecret);
				UiLogIn.mPassword = TripleDES.DecryptUnicode(PlayerPrefs.GetString("REM_PASSWORD"), ProductConfig.pSecret);
			}
			catch (Exception)
			{
				UiLogIn.mUserName = string.Empty;
				UiLogIn.mPassword = string.Empty;
			}
		}
		yield return new WaitForSeconds(0.2f);
		bool loggingIn = false;
		// An automatic login needs three things: a remembered name, a non-empty name, and a
		// ParentLoginInfo already held from this session. With one or more children it logs in
		// again; with none it logs off.
		if (PlayerPrefs.HasKey("REM_USER_NAME") && UiLogIn.mUserName != string.Empty && UiLogIn.mParentInfo != null)
		{
			if (UiLogIn.mParentInfo.childList.Length > 0)
			{
				base.SetDisabled(true);
				UiCursorManager.SetCursor("Loading", true);
				loggingIn = true;
				WsWebService.LoginParent(UiLogIn.mUserName, UiLogIn.mPassword, string.Empty, UiLogIn.mLocale, new WsServiceEventHandler(this.ServiceLoginEventHandler), null);
			}
			else
			{
				base.SetDisabled(true);
				// loggingIn stays false on this path, so the screen is re-enabled at the end
				// without waiting for the log-off reply.
				WsWebService.LogOffParent(new WsServiceEventHandler(this.ServiceLoginEventHandler), null);
			}
		}
		this.mTxtEmail.SetText(UiLogIn.mUserName);
		this.mTxtPassword.SetText(UiLogIn.mPassword);
		// While a login is in flight, ServiceLoginEventHandler re-enables the screen.
		if (!loggingIn)
		{
			base.SetDisabled(false);
		}
	}

	public override void ProcessClicked(UiItem item)
	{
		string itemName = item.GetName();
		if (itemName != null)
		{
			if (itemName == "BtnLogin")
			{
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					if (UtUtilities.IsValidEmail(this.mTxtEmail.GetText()))
					{
						UiLogIn.mUserName = this.mTxtEmail.GetText();
						UiLogIn.mPassword = this.mTxtPassword.GetText();
						// With the toggle up, both values are saved encrypted; otherwise a
						// previously saved pair is removed.
						if (this.mBtnRememberMe.IsUp())
						{
							PlayerPrefs.SetString("REM_USER_NAME", TripleDES.EncryptUnicode(UiLogIn.mUserName, ProductConfig.pSecret));
							PlayerPrefs.SetString("REM_PASSWORD", TripleDES.EncryptUnicode(UiLogIn.mPassword, ProductConfig.pSecret));
						}
						else if (PlayerPrefs.HasKey("REM_USER_NAME"))
						{
							PlayerPrefs.DeleteKey("REM_USER_NAME");
							PlayerPrefs.DeleteKey("REM_PASSWORD");
						}
						// Input is off and the loading cursor shows until ServiceLoginEventHandler
						// receives the reply.
						base.SetDisabled(true);
						UiCursorManager.SetCursor("Loading", true);
						WsWebService.LoginParent(UiLogIn.mUserName, UiLogIn.mPassword, string.Empty, UiLogIn.mLocale, new WsServiceEventHandler(this.ServiceLoginEventHandler), null);
					}
					else
					{
						// The box calls OnDBClose on this object, which re-enables input.
						base.SetDisabled(true);
						UiLogIn.ShowDB(UiLogIn.GetStrings()._InvalidEmail.GetLocalizedString(), base.gameObject);
					}
				}
				else
				{
					UtUtilities.Alert(this._Strings._NoNetworkTitleMsg.GetLocalizedString(), this._Strings._NoNetworkMsg.GetLocalizedString());
				}
			}
			else if (itemName == "TxtRememberMe")
			{
				// The label flips the toggle's state as if the toggle itself were pressed.
				this.mBtnRememberMe.SetStateUp(!this.mBtnRememberMe.IsUp());
			}
			else if (itemName == "BtnRegister")
			{
				// The component stays disabled while the sub-screen is open; OnEnable restores
				// input when it is enabled again.
				base.enabled = false;
				this.ShowRegisterUI(true);
			}
			else if (itemName == "BtnGuest")
			{
				this.SetVisibility(false);
				this._MainMenu.Show(true);
			}
			else if (itemName == "TxtForgotPassword")
			{
				this.ShowPasswordRecoverUI(true);
				base.enabled = false;
			}
			else if (itemName == "BtnBack")
			{
				this.SetVisibility(false);
				this._MainMenu.Show(true);
			}
		}
		// The base class handles every click, including ones matched above.
		base.ProcessClicked(item);
	}

	public void ServiceLoginEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		// Events other than COMPLETE and ERROR, such as progress, fall through with no effect.
		if (inType == WsServiceType.LOGIN_PARENT)
		{
			if (inEvent != WsServiceEvent.COMPLETE)
			{
				if (inEvent == WsServiceEvent.ERROR)
				{
					base.SetDisabled(false);
					UiCursorManager.SetDefaultCursor();
					UtDebug.LogError("WEB SERVICE CALL LoginParent FAILED!!!");
				}
			}
			else
			{
				// Stored statically so the child login screen and a later automatic login can use
				// it.
				UiLogIn.mParentInfo = (ParentLoginInfo)inObject;
				if (UiLogIn.mParentInfo != null)
				{
					// Only Success moves on. Every other status shows the failure message with
					// this object as the callback.
					if (UiLogIn.mParentInfo.Status == MembershipUserStatus.Success)
					{
						base.SetDisabled(false);
						base.enabled = false;
						this.ShowChildLoginUI(true);
						UiCursorManager.SetDefaultCursor();
					}
					else
					{
						UiCursorManager.SetDefaultCursor();
						switch (UiLogIn.mParentInfo.Status)
						{
						case MembershipUserStatus.WrongPassword:
							UiLogIn.ShowDB(UiLogIn.GetStrings()._ParentLoginFailed.GetLocalizedString(), base.gameObject);
							break;
						case MembershipUserStatus.Locked:
						default:
							UiLogIn.ShowDB(UiLogIn.GetStrings()._ParentLoginFailed.GetLocalizedString(), base.gameObject);
							break;
						}
					}
					// Logged for every non-null reply, whether or not the login succeeded.
					AnalyticAgent.LogEvent("Login");
				}
				else
				{
					UiCursorManager.SetDefaultCursor();
					base.SetDisabled(false);
					UtDebug.LogError("WEB SERVICE CALL LoginParent reture NULL!!!");
				}
			}
		}
		else if (inType == WsServiceType.LOGOFF_PARENT)
		{
			if (inEvent != WsServiceEvent.COMPLETE)
			{
				if (inEvent == WsServiceEvent.ERROR)
				{
					// The log-off branches change GUI.enabled rather than calling SetDisabled.
					GUI.enabled = true;
					UtDebug.LogError("WEB SERVICE CALL LogOffParent FAILED!!!");
				}
			}
			else if (inObject != null)
			{
				GUI.enabled = true;
			}
		}
		else if (inType == WsServiceType.CHECK_VERSION)
		{
			if (inEvent == WsServiceEvent.COMPLETE)
			{
				if (inObject != null)
				{
					// The version check result is only logged.
					UtDebug.Log(" XXXXXXXXXXXXXX " + (string)inObject);
				}
			}
		}
	}

	/// <summary>
	/// Runs when another screen sets enabled back to true, so input comes back with it.
	/// </summary>
	private void OnEnable()
	{
		base.SetDisabled(false);
	}

	/// <summary>
	/// Any object passed as inCallbackObj must have an OnDBClose method, because the box's OK
	/// message is sent to it.
	/// </summary>
	public static void ShowDB(string inMessage, GameObject inCallbackObj)
	{
		UiLogIn.mGenericDB = (GameObject)UnityEngine.Object.Instantiate(RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
		UiLogIn.mGenericDB.name = "RegistrationError";
		UiGenericDB uiGenericDb = UiLogIn.mGenericDB.GetComponent<UiGenericDB>();
		UiInterface.SetExclusive(uiGenericDb, CycleGameManager.pInstance._MaskTexture);
		// Only the third of the four buttons is shown.
		uiGenericDb.SetButtonVisibility(false, false, true, false);
		uiGenericDb._MessageObject = inCallbackObj;
		uiGenericDb._OKMessage = "OnDBClose";
		uiGenericDb.SetText(inMessage, false);
	}

	public void OnDBClose()
	{
		// Removes the shared box, re-enables this screen and ends the exclusive mode that ShowDB
		// set.
		UnityEngine.Object.Destroy(UiLogIn.mGenericDB);
		base.SetDisabled(false);
		UiInterface.SetExclusive(null, null);
	}

	public static LoginStrings GetStrings()
	{
		return UiLogIn.pInstance._Strings;
	}

	/// <summary>
	/// Each Show*UI method creates its screen only when none exists, so repeated calls don't stack
	/// copies. Hiding destroys the screen and nulls the field, so the next show builds a fresh one.
	/// </summary>
	public void ShowChildLoginUI(bool isShown)
	{
		if (isShown)
		{
			if (this._ChildLoginUI == null)
			{
				GameObject childLoginObject = (GameObject)UnityEngine.Object.Instantiate(RsResourceManager.LoadAssetFromResources("PfUiChildLogin"));
				if (childLoginObject != null)
				{
					this._ChildLoginUI = childLoginObject.GetComponent<UiChildLogIn>();
					// The child screen receives the parent info just stored by the login reply.
					this._ChildLoginUI.OnParentLogin(UiLogIn.mParentInfo);
				}
			}
		}
		else if (this._ChildLoginUI != null)
		{
			UnityEngine.Object.Destroy(this._ChildLoginUI.gameObject);
			this._ChildLoginUI = null;
		}
	}

	public void ShowAuthorizeUI(bool isShown)
	{
		if (isShown)
		{
			if (this._Authorize == null)
			{
				GameObject authorizeObject = (GameObject)UnityEngine.Object.Instantiate(RsResourceManager.LoadAssetFromResources("PfUiAuthorize"));
				if (authorizeObject != null)
				{
					this._Authorize = authorizeObject.GetComponent<UiAuthorize>();
					this._Authorize.enabled = true;
					// Makes the authorize screen exclusive behind the game's mask texture.
					UiInterface.SetExclusive(UiLogIn.pInstance._Authorize, CycleGameManager.pInstance._MaskTexture);
				}
			}
		}
		else
		{
			UnityEngine.Object.Destroy(this._Authorize.gameObject);
			this._Authorize = null;
		}
	}

	public void ShowRegisterUI(bool isShown)
	{
		if (isShown)
		{
			if (this._RegisterUI == null)
			{
				GameObject registerObject = (GameObject)UnityEngine.Object.Instantiate(RsResourceManager.LoadAssetFromResources("PfUiRegister"));
				if (registerObject != null)
				{
					this._RegisterUI = registerObject.GetComponent<UiRegister>();
					this._RegisterUI.enabled = true;
					this._RegisterUI.SetVisibility(true);
				}
			}
		}
		else
		{
			UnityEngine.Object.Destroy(this._RegisterUI.gameObject);
			this._RegisterUI = null;
		}
	}

	public void ShowAddChildUI(bool isShown, UiInterface master)
	{
		if (isShown)
		{
			if (this._AddChildUi == null)
			{
				GameObject addChildObject = (GameObject)UnityEngine.Object.Instantiate(RsResourceManager.LoadAssetFromResources("PfUiAddChild"));
				if (addChildObject != null)
				{
					this._AddChildUi = addChildObject.GetComponent<UiAddChild>();
					this._AddChildUi.SetMasterDB(master);
				}
			}
		}
		else
		{
			UnityEngine.Object.Destroy(this._AddChildUi.gameObject);
			this._AddChildUi = null;
		}
	}

	public void ShowPasswordRecoverUI(bool isShown)
	{
		if (isShown)
		{
			if (this._PasswordRecoverUi == null)
			{
				GameObject passwordRecoverObject = (GameObject)UnityEngine.Object.Instantiate(RsResourceManager.LoadAssetFromResources("PfUiPasswordRecover"));
				if (passwordRecoverObject != null)
				{
					this._PasswordRecoverUi = passwordRecoverObject.GetComponent<UiPasswordRecover>();
					this._PasswordRecoverUi.enabled = true;
				}
			}
		}
		else
		{
			UnityEngine.Object.Destroy(this._PasswordRecoverUi.gameObject);
			this._PasswordRecoverUi = null;
		}
	}

	/// <summary>
	/// Each time the screen is shown, remembered credentials are reloaded into the fields and the
	/// toggle is set up. Without a saved pair the fields keep whatever they hold.
	/// </summary>
	public override void SetVisibility(bool t)
	{
		base.SetVisibility(t);
		if (PlayerPrefs.HasKey("REM_USER_NAME"))
		{
			try
			{
				UiLogIn.mUserName = TripleDES.DecryptUnicode(PlayerPrefs.GetString("REM_USER_NAME"), ProductConfig.pSecret);
				UiLogIn.mPassword = TripleDES.DecryptUnicode(PlayerPrefs.GetString("REM_PASSWORD"), ProductConfig.pSecret);
			}
			catch (Exception)
			{
				UiLogIn.mUserName = string.Empty;
				UiLogIn.mPassword = string.Empty;
			}
			this.mTxtEmail.SetText(UiLogIn.mUserName);
			this.mTxtPassword.SetText(UiLogIn.mPassword);
			this.mBtnRememberMe.SetStateUp(true);
		}
	}

	public void OnDisable()
	{
		// Fields are wiped whenever the component is disabled, including while a sub-screen is
		// open. SetVisibility and the start-up coroutine refill them from the remembered pair.
		this.ClearAllText();
	}

	public void ClearAllText()
	{
		this.mTxtEmail.SetText(string.Empty);
		this.mTxtPassword.SetText(string.Empty);
		this.mBtnRememberMe.SetStateUp(true);
	}
}
