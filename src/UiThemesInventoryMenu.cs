/*
 * Keeps the last selected theme across sessions in a PairData record. Start or ReStart loads the
 * record, and the load callback reads the saved id under _LastSelectedItemDataPairKey, falling
 * back to -1. Selecting an item takes the _ItemID from its UiSelectItemData and saves it through
 * UnlockTheme. The static pInstance points at the most recently awakened menu.
 */
using UnityEngine;

public class UiThemesInventory : UiSelect
{
}

public class UiThemesInventoryMenu: UiSelectMenu
{
	private static UiThemesInventoryMenu mInstance;
	public int _CategoryID;
	public int _PairDataID = 12345;
	public string _LastSelectedItemDataPairKey;
	private int mLastSelectedId = -1;
	
	private PairData mLastSelectedPairData = null;
	
	public static UiThemesInventoryMenu pInstance 
	{
		get { return mInstance; }
	}
	
	public override void Awake()
	{
		base.Awake();
		mInstance = this;
	}
	
	public override void Start ()
	{
		base.Start ();
		PairData.Load (_PairDataID, new PairDataEventHandler(PairDataLoaded), null);
	}
	
	public void ReStart()
	{
		PairData.Load (_PairDataID, new PairDataEventHandler(PairDataLoaded), null);
	}
	
	public override void Initialize (UiInterface parentInt)
	{
		// Set before calling the base so the inspector category is already in place during base
		// initialization.
		mCategoryID = _CategoryID;
		base.Initialize(parentInt);
	}

	public override void SelectItem (UiItem item)
	{
		base.SelectItem (item);
		// The base selection can leave mSelectedItem null, in which case nothing is saved.
		if(mSelectedItem != null)
		{
			UiSelectItemData userData = (UiSelectItemData)mSelectedItem.GetUserData();
			mLastSelectedId = userData._ItemID;
			UnlockTheme(mLastSelectedId);
		}
	}
	
	public void UnlockTheme(int inTrackid)
	{
		// Records the id and saves it at once; the save is skipped until the load callback has
		// supplied a record.
		mLastSelectedId = inTrackid;
		SaveLastSelectedItemData();
	}
	
	public void PairDataLoaded(PairData pData, object inUserData)
	{
		mLastSelectedPairData = pData;
		if(pData == null)
			UtDebug.LogError("Pairdata is null");
		else
			mLastSelectedId = mLastSelectedPairData.GetIntValue(_LastSelectedItemDataPairKey, -1);
	}
	
	private void SaveLastSelectedItemData()
	{
		// This uses the PairData from the load callback, so nothing is saved before the load
		// completes.
		if(mLastSelectedPairData != null)
		{
			mLastSelectedPairData.SetValue(_LastSelectedItemDataPairKey, mLastSelectedId.ToString());
			PairData.Save(_PairDataID);
		}
	}
}
