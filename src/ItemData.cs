using System;

/// <summary>
/// One item of a store, as the store data lists it.
/// </summary>
[Serializable]
public class ItemData
{
	public int ItemID;
	public string ItemName;
	public string IconName;
	public string AssetName;
	public bool Locked;
	// The inventory category the item is listed under (CommonInventoryDataOffline.FindItemIndex).
	public int CategoryID;
	public ItemDataRollover Rollover;
	public ItemDataTexture[] Texture;
}
