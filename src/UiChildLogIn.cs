using UnityEngine;

/// <summary>
/// The screen on which a logged-in parent picks the child who plays: a copy of the item BtnChild
/// for each child, one _ChildSpacing below another. Picking one logs the child in and brings
/// the title back with Logout; Add Child opens the add-child screen; Back returns to the login
/// screen.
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

	public void OnParentLogin( ParentLoginInfo inParentInfo)
	{
		mParentInfo = inParentInfo;
		CycleGameManager.pInstance._UiTitle.Show(false);
		for (int i = 0; i < inParentInfo.childList.Length; i++)
		{
			OnChildAdded(inParentInfo.childList[i]);
		}
	}

	// The button of a child of the parent's child list.
	public void OnChildAdded( UserInfo inInfo)
	{
		int i = System.Array.IndexOf(mParentInfo.childList, inInfo);
		ChildData child = new ChildData();
		child._Info = inInfo;
		UiItem template = FindItem("BtnChild");
		UiItem item = DuplicateItem(template);
		item.SetName("BtnChild" + i);
		item.SetText(inInfo.Name);
		item.SetUserData(child);
		item.SetPosition(template.GetPosition().x, template.GetPosition().y + i * _ChildSpacing);
		item.SetVisibility(true);
		AddItem(item);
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
		else if (inItem.GetName() == "BtnAddChild")
		{
			enabled = false;
			UiLogIn.pInstance.ShowAddChildUI(true, this);
		}
		else if (inItem.GetUserData() is ChildData)
		{
			SetDisabled(true);
			LogIn(mParentInfo.ApiToken, ((ChildData)inItem.GetUserData())._Info, gameObject);
		}
	}

	// Logs the child in on the parent's token: the child's token, then the child's user info. The
	// player is then logged in (the title's buttons show Logout, the login screen is put away) and
	// inMessageObject gets OnChildLoggedIn, or OnChildLoginFailed when a call fails.
	public static void LogIn( string inParentToken, UserInfo inInfo, GameObject inMessageObject)
	{
		ChildData child = new ChildData();
		child._Info = inInfo;
		WsServiceEventHandler handler = null;
		handler = delegate( WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
		{
			if (inEvent != WsServiceEvent.COMPLETE || inObject == null || (inObject as string) == string.Empty)
			{
				UtDebug.LogError("WEB SERVICE CALL " + inType + " FAILED!!!");
				UiCursorManager.SetDefaultCursor();
				inMessageObject.SendMessage("OnChildLoginFailed");
			}
			else if (inType == WsServiceType.LOGIN_CHILD)
			{
				ProductConfig.pToken = (string)inObject;
				WsWebService.SetToken((string)inObject);
				WsWebService.GetUserInfoByApiToken(handler, null);
			}
			else
			{
				UserInfo.WsGetEventHandler(inType, inEvent, inProgress, inObject, inUserData);
				UiLogIn.pParentAPIKey = inParentToken;
				UiLogIn.pCurrentChildData = child;
				UiCursorManager.SetDefaultCursor();
				CycleGameManager.pInstance.InitUserBasedPersistanceData();
				UiTitle title = CycleGameManager.pInstance._UiTitle;
				title.pIsUserLoggedIn = true;
				title.ShowButtons(true);
				UiLogIn.pInstance.SetVisibility(false);
				UiLogIn.pInstance.enabled = true;
				inMessageObject.SendMessage("OnChildLoggedIn");
			}
		};
		UiCursorManager.SetCursor("Loading", true);
		WsWebService.LoginChild(inParentToken, inInfo.UserID, UiLogIn.pLocale, handler, null);
	}

	public void OnChildLoggedIn()
	{
		CycleGameManager.pInstance._UiTitle.Show(true);
		UiLogIn.pInstance.ShowChildLoginUI(false);
	}

	public void OnChildLoginFailed()
	{
		SetDisabled(false);
	}
}
