/*
 * Lesson scroll menu that intercepts selection of an item the main UI reports as locked. It
 * selects that item in the packet menu and shows the message dialog instead of running the default
 * handling. A generic dialog is created hidden, and its OK runs OnDialogOk to hide it and restore
 * input.
 */
using UnityEngine;

public class UiCycleLessonMBScrollMenu : UiLessonMBScrollMenu
{
	public LocaleString _LockMsg;

	UiGenericDB mUiGenericDBInst;

	public override void Initialize(UiInterface parentInt)
	{
		base.Initialize(parentInt);

		//not auto activate
		GameObject go = (GameObject)GameObject.Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
		mUiGenericDBInst = (UiGenericDB)go.GetComponent("UiGenericDB");
		mUiGenericDBInst._MessageObject = gameObject;
		mUiGenericDBInst._OKMessage = "OnDialogOk";
		mUiGenericDBInst.Show(false);
	}

	public override void ProcessSelected(UiItem item, int idx)
	{
		if ( mMainUI.CheckLocked(item, true) )
		{
			mMainUI.mPacketMenu.SetSelectedItem(item);
			mMainUI.ShowMessageDB(item);
		}
		else
			base.ProcessSelected(item, idx);
	}

	void OnDialogOk()
	{
		mUiGenericDBInst.Show(false);
		SetDisabled(false);
		SetInteractive(true);
	}
}
