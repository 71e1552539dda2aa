using System.Collections.Generic;

/// <summary>
/// The current user's inventory kept on the device: the items owned by item ID, and the store
/// item IDs bought. ReInit loads it again for the current user.
/// </summary>
public class CommonInventoryDataOffline
{
	/// <summary>
	/// One owned item.
	/// </summary>
	public class InventoryItem
	{
		public int	ItemID;
	}

	private static CommonInventoryDataOffline	mInstance = null;

	private List<InventoryItem>	mItems = new List<InventoryItem>();
	private List<string>		mPurchasedItems = new List<string>();

	public static CommonInventoryDataOffline pInstance
	{
		get
		{
			if (mInstance == null)
			{
				ReInit();
			}
			return mInstance;
		}
	}

	public static void ReInit()
	{
		throw new System.NotImplementedException();
	}

	public static void AddPurchasedItem(string inItemID)
	{
		throw new System.NotImplementedException();
	}

	public void AddItem(int inItemID, bool inSave)
	{
		throw new System.NotImplementedException();
	}

	public InventoryItem FindItem(int inItemID)
	{
		for (int i = 0; i < mItems.Count; i++)
		{
			if (mItems[i].ItemID == inItemID)
			{
				return mItems[i];
			}
		}
		return null;
	}

	// Store item IDs are strings; only a numeric one can name an inventory item.
	public InventoryItem FindItem(string inItemID)
	{
		int itemID;
		if (int.TryParse(inItemID, out itemID))
		{
			return FindItem(itemID);
		}
		return null;
	}

	/// <summary>
	/// Index of the item among the owned items of category inCategoryID, or -1.
	/// </summary>
	public int FindItemIndex(int inItemID, int inCategoryID)
	{
		throw new System.NotImplementedException();
	}

	public bool IsItemPurchased(string inItemID)
	{
		return mPurchasedItems.Contains(inItemID);
	}
}
