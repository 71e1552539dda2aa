/// <summary>
/// The add-a-child screen; the master DB is the interface that opened it. It adds a child with the
/// name and birth month given to the logged-in parent, then returns to the master, which gets
/// OnChildAdded with the child's UserInfo.
/// </summary>
public class UiAddChild : UiChildForm
{
	public override void ProcessClicked( UiItem inItem)
	{
		base.ProcessClicked(inItem);
		if (inItem.GetName() == "BtnSubmit" && IsOnline())
		{
			SetDisabled(true);
			WsWebService.AddChild(UiLogIn.pParentInfo.ApiToken, mTxtChildName.GetText(), mMonthMenu.GetCurrentMonth(), UiLogIn.pLocale, ServiceEventHandler, null);
		}
		else if (inItem.GetName() == "BtnBack")
		{
			Close();
		}
	}

	public void ServiceEventHandler( WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		SetDisabled(false);
		if (inEvent != WsServiceEvent.COMPLETE || inObject == null)
		{
			UtDebug.LogError("WEB SERVICE CALL " + inType + " FAILED!!!");
			return;
		}
		ParentLoginInfo parent = UiLogIn.pParentInfo;
		UserInfo[] children = new UserInfo[parent.childList.Length + 1];
		parent.childList.CopyTo(children, 0);
		children[parent.childList.Length] = (UserInfo)inObject;
		parent.childList = children;
		mMasterDB.SendMessage("OnChildAdded", inObject);
		Close();
	}

	private void Close()
	{
		mMasterDB.enabled = true;
		UiLogIn.pInstance.ShowAddChildUI(false, null);
	}
}
