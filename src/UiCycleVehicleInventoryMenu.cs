/*
 * Rider scroll menu that keeps a single toggle pressed. A new selection releases the previous
 * toggle, selects its parent prefab item and notifies the parent UiCycleInventory through
 * SelectedRiderItem.
 */
using UnityEngine;

public class UiCycleVehicleInventoryMenu : UiScrollMenu
{
	UiCycleInventory mUiInventory;
	UiToggleButton mPrevSelected = null;

	public override void Start()
	{
		base.Start();

		mUiInventory = (UiCycleInventory)mParentInterface;
	}

	public override void ProcessSelected(UiItem item, int idx)
	{
		base.ProcessSelected(item, idx);
		if ( (mPrevSelected != null) && (mPrevSelected != (UiToggleButton)item) )
		{
			if ( !mPrevSelected.IsUp() )
				mPrevSelected.SetStateUp(true);
		}
		mPrevSelected = (UiToggleButton)item;

		SetSelectedItem(item.GetParentItem()); // set to the prefab
		mUiInventory.SelectedRiderItem( );
	}
}
