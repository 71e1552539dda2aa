/*
 * Lesson menu with extra inventory and store shortcut buttons. pInstance holds whichever instance
 * ran Awake last. Going to the store disables and hides the menu, and OnIAPClosed enables and
 * shows it again.
 */
using UnityEngine;

public class UiCycleLessonMB : UiLessonMB
{
	UiItem mInventoryBtn = null;
	UiItem mStoreBtn = null;

	static UiCycleLessonMB mInstance;
	public static UiCycleLessonMB pInstance { get {return mInstance;} }

	void Awake()
	{
		base.Awake();
		mInstance = this;
	}

	public override void Initialize()
	{		
		base.Initialize();

		mInventoryBtn = FindItem("BtnScInventory");
		mStoreBtn = FindItem("BtnScStore");
	}

	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);

		if ( item == mInventoryBtn )
		{
			mInventoryBtn.SetVisibility(false);
			CycleGameManager.pInstance.ShowInventory(true, gameObject);
		}
		else if ( item == mStoreBtn )
		{
			GoToStore();
		}
	}

	public void GoToStore()
	{
		CycleGameManager.pInstance.PopUpStore(gameObject);

		SetDisabled(true);
		SetVisibility(false);
	}
	
	/// <summary>
	/// Also toggles the two shortcut buttons, so Initialize must have found them before this is
	/// called.
	/// </summary>
	public override void SetVisibility(bool t)
	{
		base.SetVisibility(t);

		mInventoryBtn.SetVisibility(t);
		mStoreBtn.SetVisibility(t);
	}

	public void OnCycleInventoryClose()
	{
		CycleGameManager.pInstance.ShowInventory(false, null);
	}

	void OnIAPClosed()
	{
		SetDisabled(false);
		SetVisibility(true);
	}
}
