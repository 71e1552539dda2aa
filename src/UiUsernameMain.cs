/// <summary>
/// The display-name picker: menus of name parts scrolled to a selection row. Its three menus (in
/// the order they are on its object) get the three lists of name parts from the web services; the
/// parts under the selection rows make the name (TxtDisplayName), which BtnOK saves.
/// </summary>
public class UiUsernameMain : UiInterface
{
	// Seconds between repeated scrolls while a scroll button is held.
	public float	_ScrollUpdateTime		= 0.1f;

	private UiItem mTxtDisplayName;
	private bool mSelected;

	public override void Start()
	{
		base.Start();
		mTxtDisplayName = FindItem("TxtDisplayName");
		for (int part = 1; part <= 3; part++)
		{
			WsWebService.GetDisplayNames(part, NamesEventHandler, part - 1);
		}
	}

	// A list of name parts for its menu, with two empty rows before and after it so that each
	// part can be scrolled to the selection row.
	public void NamesEventHandler( WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		if (inEvent != WsServiceEvent.COMPLETE)
		{
			return;
		}
		UiUsernameMenuBase menu = (UiUsernameMenuBase)mMenus[(int)inUserData];
		DisplayName pad = new DisplayName();
		pad.Name = string.Empty;
		menu.AddUserData(pad);
		menu.AddUserData(pad);
		foreach (DisplayName name in (DisplayName[])inObject)
		{
			menu.AddUserData(name);
		}
		menu.AddUserData(pad);
		menu.AddUserData(pad);
		SetSelection();
	}

	public bool IsUsernameSelected()
	{
		return mSelected;
	}

	// Shows the name the selection rows make.
	public void SetSelection()
	{
		string name = string.Empty;
		foreach (UiMenu menu in mMenus)
		{
			name += ((UiUsernameMenuBase)menu).GetNameUnderSelection();
		}
		mTxtDisplayName.SetText(name);
	}

	public override void ProcessClicked( UiItem inItem)
	{
		base.ProcessClicked(inItem);
		if (inItem.GetName() == "BtnOK")
		{
			SetDisabled(true);
			WsWebService.SetDisplayName(mTxtDisplayName.mItemInfo._Text, SaveEventHandler, null);
		}
		else if (inItem.GetName() == "CloseBtn")
		{
			mSelected = true;
		}
	}

	// A scroll button held down scrolls its menu on.
	public override void ProcessMouseDown( UiItem inItem)
	{
		foreach (UiMenu menu in mMenus)
		{
			if (inItem.GetName() == menu._ScrollPrevBtnName)
			{
				((UiUsernameMenuBase)menu).OnScroll(1);
			}
			else if (inItem.GetName() == menu._ScrollNextBtnName)
			{
				((UiUsernameMenuBase)menu).OnScroll(-1);
			}
		}
	}

	// Saved: the player's display name; offline it stays unsaved. Either way the pick is over.
	public void SaveEventHandler( WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		if (inEvent == WsServiceEvent.COMPLETE)
		{
			UserInfo.pDisplayName = mTxtDisplayName.mItemInfo._Text;
		}
		mSelected = true;
	}
}
