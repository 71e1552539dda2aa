using UnityEngine;

/// <summary>
/// The registration screen; the master DB is the interface that opened it. It takes the parent's
/// email and password and the child's name and birth month (its UiMonthMenu), creates the parent
/// and the child, logs the child in, gives the registration bonus and shows it, then returns to
/// the master (else to the login screen, or the title once registered).
/// </summary>
public class UiRegister : UiChildForm
{
	public LocaleString _EmailExistsText = new LocaleString("An account with this email already exists.");

	private UiEditBox mTxtEmail;
	private UiEditBox mTxtPassword;
	private string mParentToken;
	private bool mRegistered;

	public override void Start()
	{
		base.Start();
		mTxtEmail = (UiEditBox)FindItem("TxtRegEmail");
		mTxtPassword = (UiEditBox)FindItem("TxtRegPassword");
		mTxtEmail.SetMaxNumCharacters(UiLogIn.pInstance._EmailMaxCharCount);
		mTxtPassword.SetMaxNumCharacters(UiLogIn.pInstance._PasswordMaxCharCount);
	}

	public override void ProcessClicked( UiItem inItem)
	{
		base.ProcessClicked(inItem);
		if (inItem.GetName() == "BtnSubmit" && IsOnline())
		{
			if (!UtUtilities.IsValidEmail(mTxtEmail.GetText()))
			{
				SetDisabled(true);
				UiLogIn.ShowDB(UiLogIn.GetStrings()._InvalidEmail.GetLocalizedString(), gameObject);
			}
			else
			{
				SetDisabled(true);
				UiCursorManager.SetCursor("Loading", true);
				WsWebService.RegisterParent(mTxtEmail.GetText(), mTxtPassword.GetText(), UiLogIn.pLocale, ServiceEventHandler, null);
			}
		}
		else if (inItem.GetName() == "BtnBack")
		{
			Close();
		}
	}

	// The parent made (or refused), then the child added, then the child logged in.
	public void ServiceEventHandler( WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		if (inEvent != WsServiceEvent.COMPLETE || inObject == null)
		{
			UtDebug.LogError("WEB SERVICE CALL " + inType + " FAILED!!!");
			OnChildLoginFailed();
		}
		else if (inType == WsServiceType.REGISTER_PARENT)
		{
			ParentLoginInfo info = (ParentLoginInfo)inObject;
			if (info.Status != MembershipUserStatus.Success)
			{
				UiCursorManager.SetDefaultCursor();
				UiLogIn.ShowDB(_EmailExistsText.GetLocalizedString(), gameObject);
				return;
			}
			UiLogIn.pParentInfo = info;
			mParentToken = info.ApiToken;
			PlayerPrefs.SetString("REM_USER_NAME", TripleDES.EncryptUnicode(mTxtEmail.GetText(), ProductConfig.pSecret));
			PlayerPrefs.SetString("REM_PASSWORD", TripleDES.EncryptUnicode(mTxtPassword.GetText(), ProductConfig.pSecret));
			WsWebService.AddChild(mParentToken, mTxtChildName.GetText(), mMonthMenu.GetCurrentMonth(), UiLogIn.pLocale, ServiceEventHandler, null);
		}
		else
		{
			UiLogIn.pParentInfo.childList = new UserInfo[] { (UserInfo)inObject };
			UiChildLogIn.LogIn(mParentToken, (UserInfo)inObject, gameObject);
		}
	}

	// Logged in: the bonus, when there is one, is shown before the screen returns.
	public void OnChildLoggedIn()
	{
		mRegistered = true;
		string bonus = CycleGameManager.pInstance.GiveRegistrationBonus();
		if (bonus != null)
		{
			UiLogIn.ShowDB(bonus, gameObject);
		}
		else
		{
			Close();
		}
	}

	public void OnChildLoginFailed()
	{
		UiCursorManager.SetDefaultCursor();
		SetDisabled(false);
	}

	public void OnDBClose()
	{
		UiLogIn.pInstance.OnDBClose();
		SetDisabled(false);
		if (mRegistered)
		{
			Close();
		}
	}

	private void Close()
	{
		if (mMasterDB != null)
		{
			mMasterDB.SetVisibility(true);
		}
		else if (mRegistered)
		{
			CycleGameManager.pInstance._UiTitle.Show(true);
		}
		UiLogIn.pInstance.enabled = true;
		UiLogIn.pInstance.ShowRegisterUI(false);
	}
}
