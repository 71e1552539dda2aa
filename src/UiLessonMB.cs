using System.Collections;
using UnityEngine;

/// <summary>
/// The lesson menu screen: lesson packets (mPacketMenu), locked lessons and a wait indicator.
/// mPacketMenu lists the rows of the lesson table (CmLessonData.pLessonTable) in order, each a copy
/// of the item BtnLesson with its lock icon IcoLock; BackBtn returns to the title.
/// </summary>
public class UiLessonMB : UiInterface
{
	public UiInterface	_WaitUI;

	[System.NonSerialized]
	public UiMenu		mPacketMenu;

	/// <summary>
	/// Opens the lesson menu.
	/// </summary>
	public void Show()
	{
		mPacketMenu.ClearItems();
		UiItem template = FindItem( "BtnLesson");
		for ( int row = 0; row < CmLessonData.pLessonTable._Rows.Count; row++)
		{
			UiItem item = mPacketMenu.AddItem( DuplicateItem( template));
			item.SetText( GetLessonValue<string>( "tfDisplayName", row));
			item.SetVisibility( true);
			CheckLocked( item, true);
		}
		FindItem( "BackBtn").SetVisibility( true);
		SetVisibility( true);
	}

	/// <summary>
	/// Whether the lesson of item is locked: its store item (tfStoreItemID, "0" for none) is not
	/// purchased. inFullCheck also shows the item's lock icon to match.
	/// </summary>
	public bool CheckLocked( UiItem item, bool inFullCheck)
	{
		string storeItemID = GetLessonValue<string>( "tfStoreItemID", mPacketMenu.FindItemIndex( item));
		bool locked = storeItemID != "0" && !CommonInventoryDataOffline.pInstance.IsItemPurchased( storeItemID);
		if ( inFullCheck)
		{
			item.FindChildItem( "IcoLock").SetVisibility( locked);
		}
		return locked;
	}

	/// <summary>
	/// Shows the lock message: the dialog that reports to this menu (its scroll menu's, which
	/// enables the menu again on OK) with the scroll menu's _LockMsg.
	/// </summary>
	public void ShowMessageDB( UiItem item)
	{
		mPacketMenu.SetDisabled( true);
		mPacketMenu.SetInteractive( false);
		foreach ( UiGenericDB db in FindObjectsOfType( typeof( UiGenericDB)))
		{
			if ( db._MessageObject == gameObject)
			{
				db.SetText( ( ( UiCycleLessonMBScrollMenu)mPacketMenu)._LockMsg.GetLocalizedString(), false);
				db.SetButtonVisibility( false, false, true, false);
				db.Show( true);
			}
		}
	}

	/// <summary>
	/// The lesson of row inRow was picked: it becomes the content manager's lesson, the wait
	/// screen shows, and on the next frame (the wait screen drawn) the game manager loads the race.
	/// </summary>
	public IEnumerator PickLesson( int inRow)
	{
		CmLessonData.pSetByLessonMenu = true;
		CmLessonData.pContentLevel = inRow;
		CmLessonData.pGamePlayLevel = GetLessonValue<int>( "tfGamePlayLevel", inRow);
		CmLessonData.pActivityID = GetLessonValue<int>( "tfActivityID", inRow);
		CmLessonData.pLessonID = GetLessonValue<int>( "tfLessonID", inRow);
		CmLessonData.pLessonDisplayName = GetLessonValue<string>( "tfDisplayName", inRow);
		CmLessonData.pContentFile = GetLessonValue<string>( "tfContentFile", inRow);
		CmLessonData.pContentTableName = GetLessonValue<string>( "tfContentTable", inRow);
		CmLessonData.pAssetBundleName = GetLessonValue<string>( "tfAssetBundle", inRow);
		CmLessonData.pMinQuestionsPerRound = GetLessonValue<int>( "tfQuestionsPerRound", inRow);

		SetVisibility( false);
		_WaitUI.SetVisibility( true);
		yield return null;
		CycleGameManager.pInstance.OnLessonMenuDone( this);
	}

	public override void ProcessClicked( UiItem item)
	{
		base.ProcessClicked( item);
		if ( item == FindItem( "BackBtn"))
		{
			CycleGameManager.pInstance.OnLessonMenuClose( this);
		}
	}

	static T GetLessonValue<T>( string inField, int inRow)
	{
		UtTable table = CmLessonData.pLessonTable;
		return table.GetValue<T>( table.GetFieldIndex( inField), inRow);
	}
}
