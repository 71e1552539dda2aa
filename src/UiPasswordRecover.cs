/*
 * Runs the password recovery screen opened from the login screen. It checks the typed email, calls
 * WsWebService.RecoverPassword and reports the result through UiLogIn's shared message box. Its
 * OnDBClose receives the box's OK message. After a successful recovery it also destroys this
 * screen and re-enables the login screen; otherwise the screen stays open for another try.
 */
using UnityEngine;

public class UiPasswordRecover : UiInterface
{
	private UiEditBox mTxtEmail;

	public int _MaxLengthEmail = 30;

	/// <summary>
	/// Holds the last reply's status until the message box is closed. It stays Unknown until a
	/// reply arrives.
	/// </summary>
	private MembershipUserStatus mResult = MembershipUserStatus.Unknown;

	public override void Start()
	{
		base.Start();
		this.mTxtEmail = (UiEditBox)base.FindItem("TxtEmail");
		this.mTxtEmail.SetMaxNumCharacters(this._MaxLengthEmail);
	}

	public override void ProcessClicked(UiItem inItem)
	{
		// Unlike the login screen, the base class handles the click before the names are checked.
		base.ProcessClicked(inItem);
		string name = inItem.GetName();
		if (name != null)
		{
			if (name == "BtnSubmit")
			{
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					if (UtUtilities.IsValidEmail(this.mTxtEmail.GetText()))
					{
						base.SetDisabled(true);
						WsWebService.RecoverPassword(this.mTxtEmail.GetText(), new WsServiceEventHandler(this.ServiceEventHandler), null);
					}
					else
					{
						base.SetDisabled(true);
						UiLogIn.ShowDB(UiLogIn.GetStrings()._InvalidEmail.GetLocalizedString(), base.gameObject);
					}
				}
				else
				{
					UtUtilities.Alert(UiLogIn.GetStrings()._NoNetworkTitleMsg.GetLocalizedString(), UiLogIn.GetStrings()._NoNetworkMsg.GetLocalizedString());
				}
			}
		}
		// Lies outside the null check; a null name does not match, so nothing happens.
		if (name == "BtnClose")
		{
			base.SetDisabled(false);
			base.enabled = false;
			// The login screen destroys this object, and enabling the login screen triggers its
			// OnEnable to restore input.
			UiLogIn.pInstance.ShowPasswordRecoverUI(false);
			UiLogIn.pInstance.enabled = true;
		}
	}

	public void ServiceEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		if (inType == WsServiceType.RECOVER_PASSWORD)
		{
			if (inEvent == WsServiceEvent.COMPLETE)
			{
				if (inObject != null)
				{
					// The reply carries the status as a boxed int.
					this.mResult = (MembershipUserStatus)((int)inObject);
					base.SetDisabled(true);
					if (this.mResult == MembershipUserStatus.Success)
					{
						UiLogIn.ShowDB(UiLogIn.GetStrings()._PasswodRecoverSuccess.GetLocalizedString(), base.gameObject);
					}
					else
					{
						UiLogIn.ShowDB(UiLogIn.GetStrings()._PasswodRecoverFailed.GetLocalizedString(), base.gameObject);
					}
				}
				else
				{
					// A null reply or an ERROR event only re-enables input; no message is shown.
					base.SetDisabled(false);
				}
			}
			else
			{
				base.SetDisabled(false);
			}
		}
	}

	public void OnDBClose()
	{
		// Closes the shared box first, which also re-enables the login screen's input.
		UiLogIn.pInstance.OnDBClose();
		if (this.mResult == MembershipUserStatus.Success)
		{
			UiLogIn.pInstance.OnDBClose();
			base.enabled = false;
			UiLogIn.pInstance.ShowPasswordRecoverUI(false);
			UiLogIn.pInstance.enabled = true;
			base.SetDisabled(false);
		}
		else
		{
			base.SetDisabled(false);
		}
	}
}
