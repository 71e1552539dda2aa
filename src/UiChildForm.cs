using UnityEngine;

/// <summary>
/// A screen that takes a child's name (TxtChildName) and birth month (the UiMonthMenu on its
/// object; the month picked shows in TxtMonth); the master DB is the interface that opened it.
/// </summary>
public class UiChildForm : UiInterface
{
	[System.NonSerialized]
	protected UiInterface	mMasterDB;

	protected UiEditBox mTxtChildName;
	protected UiMonthMenu mMonthMenu;
	private UiItem mTxtMonth;

	public void SetMasterDB( UiInterface inMaster)
	{
		mMasterDB = inMaster;
	}

	public override void Start()
	{
		base.Start();
		mTxtChildName = (UiEditBox)FindItem("TxtChildName");
		mTxtMonth = FindItem("TxtMonth");
		mMonthMenu = GetComponent<UiMonthMenu>();
		mTxtMonth.SetText(mMonthMenu._DefaultText.GetLocalizedString());
	}

	public override void ProcessClicked( UiItem inItem)
	{
		base.ProcessClicked(inItem);
		if (inItem == mMonthMenu.GetSelectedItem())
		{
			mTxtMonth.SetText(inItem.mItemInfo._Text);
		}
	}

	// Online; offline the no-connection alert shows.
	protected bool IsOnline()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			UtUtilities.Alert(UiLogIn.GetStrings()._NoNetworkTitleMsg.GetLocalizedString(), UiLogIn.GetStrings()._NoNetworkMsg.GetLocalizedString());
			return false;
		}
		return true;
	}
}
