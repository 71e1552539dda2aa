/// <summary>
/// The screen on which a logged-in parent picks the child who plays: a copy of the item BtnChild
/// for each child, one _ChildSpacing below another. Picking one logs the child in and brings
/// the title back with Logout; Back returns to the login screen.
/// </summary>
public class UiChildLogIn : UiInterface
{
	/// <summary>
	/// One child of the parent's account.
	/// </summary>
	[System.Serializable]
	public class ChildData
	{
		public UserInfo		_Info;
	}

	public float _ChildSpacing = 70f;

	private ParentLoginInfo mParentInfo;
	private ChildData mChild;

	public void OnParentLogin( ParentLoginInfo inParentInfo)
	{
		mParentInfo = inParentInfo;
		CycleGameManager.pInstance._UiTitle.Show(false);
		UiItem template = FindItem("BtnChild");
		for (int i = 0; i < inParentInfo.childList.Length; i++)
		{
			ChildData child = new ChildData();
			child._Info = inParentInfo.childList[i];
			UiItem item = DuplicateItem(template);
			item.SetName("BtnChild" + i);
			item.SetText(child._Info.Name);
			item.SetUserData(child);
			item.SetPosition(template.GetPosition().x, template.GetPosition().y + i * _ChildSpacing);
			item.SetVisibility(true);
			AddItem(item);
		}
	}

	public override void ProcessClicked( UiItem inItem)
	{
		base.ProcessClicked(inItem);
		if (inItem.GetName() == "BtnBack")
		{
			UiLogIn.pInstance.enabled = true;
			UiLogIn.pInstance.SetVisibility(true);
			UiLogIn.pInstance.ShowChildLoginUI(false);
		}
		else if (inItem.GetUserData() is ChildData)
		{
			mChild = (ChildData)inItem.GetUserData();
			SetDisabled(true);
			UiCursorManager.SetCursor("Loading", true);
			WsWebService.LoginChild(mParentInfo.ApiToken, mChild._Info.UserID, UiLogIn.pLocale, ServiceEventHandler, null);
		}
	}

	// The child's token, then the child's user info: the player is logged in.
	public void ServiceEventHandler( WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		if (inEvent != WsServiceEvent.COMPLETE || inObject == null || (inObject as string) == string.Empty)
		{
			UtDebug.LogError("WEB SERVICE CALL " + inType + " FAILED!!!");
			UiCursorManager.SetDefaultCursor();
			SetDisabled(false);
		}
		else if (inType == WsServiceType.LOGIN_CHILD)
		{
			ProductConfig.pToken = (string)inObject;
			WsWebService.SetToken((string)inObject);
			WsWebService.GetUserInfoByApiToken(ServiceEventHandler, null);
		}
		else
		{
			UserInfo.WsGetEventHandler(inType, inEvent, inProgress, inObject, inUserData);
			UiLogIn.pParentAPIKey = mParentInfo.ApiToken;
			UiLogIn.pCurrentChildData = mChild;
			UiCursorManager.SetDefaultCursor();
			CycleGameManager.pInstance.InitUserBasedPersistanceData();
			UiTitle title = CycleGameManager.pInstance._UiTitle;
			title.pIsUserLoggedIn = true;
			title.ShowButtons(true);
			title.Show(true);
			UiLogIn.pInstance.SetVisibility(false);
			UiLogIn.pInstance.enabled = true;
			UiLogIn.pInstance.ShowChildLoginUI(false);
		}
	}
}
