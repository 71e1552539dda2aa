using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current user's inventory kept on the device: the items owned by item ID, and the store
/// item IDs bought, in PlayerPrefs ("&lt;user ID&gt;INVENTORY_ITEMS" and
/// "&lt;user ID&gt;PURCHASED_ITEMS", IDs separated by commas). ReInit loads it again for the
/// current user; pInstance does too when the user or the device's data folder changed.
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

	private const string ITEMS_KEY = "INVENTORY_ITEMS";
	private const string PURCHASED_KEY = "PURCHASED_ITEMS";

	private static CommonInventoryDataOffline	mInstance = null;

	private List<InventoryItem>	mItems = new List<InventoryItem>();
	private List<string>		mPurchasedItems = new List<string>();
	private string				mReadFrom;

	public static CommonInventoryDataOffline pInstance
	{
		get
		{
			if (mInstance == null || mInstance.mReadFrom != ReadFrom())
			{
				ReInit();
			}
			return mInstance;
		}
	}

	private static string ReadFrom()
	{
		return Application.persistentDataPath + "/" + UserInfo.pPrefsPrefix;
	}

	public static void ReInit()
	{
		mInstance = new CommonInventoryDataOffline();
		mInstance.mReadFrom = ReadFrom();
		foreach (string id in PlayerPrefs.GetString(UserInfo.pPrefsPrefix + ITEMS_KEY).Split(','))
		{
			if (id.Length > 0)
			{
				InventoryItem item = new InventoryItem();
				item.ItemID = int.Parse(id);
				mInstance.mItems.Add(item);
			}
		}
		foreach (string id in PlayerPrefs.GetString(UserInfo.pPrefsPrefix + PURCHASED_KEY).Split(','))
		{
			if (id.Length > 0)
			{
				mInstance.mPurchasedItems.Add(id);
			}
		}
	}

	public static void AddPurchasedItem(string inItemID)
	{
		CommonInventoryDataOffline inventory = pInstance;
		if (!inventory.mPurchasedItems.Contains(inItemID))
		{
			inventory.mPurchasedItems.Add(inItemID);
			PlayerPrefs.SetString(UserInfo.pPrefsPrefix + PURCHASED_KEY, string.Join(",", inventory.mPurchasedItems.ToArray()));
		}
	}

	public void AddItem(int inItemID, bool inSave)
	{
		InventoryItem item = new InventoryItem();
		item.ItemID = inItemID;
		mItems.Add(item);
		if (inSave)
		{
			string[] ids = new string[mItems.Count];
			for (int i = 0; i < mItems.Count; i++)
			{
				ids[i] = mItems[i].ItemID.ToString();
			}
			PlayerPrefs.SetString(UserInfo.pPrefsPrefix + ITEMS_KEY, string.Join(",", ids));
		}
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
	/// Index of the item among the owned items of category inCategoryID (the CategoryID of its
	/// item in the loaded stores), or -1.
	/// </summary>
	public int FindItemIndex(int inItemID, int inCategoryID)
	{
		int index = 0;
		for (int i = 0; i < mItems.Count; i++)
		{
			ItemData data = ItemsInStoreData.FindItem(mItems[i].ItemID);
			if (data != null && data.CategoryID == inCategoryID)
			{
				if (mItems[i].ItemID == inItemID)
				{
					return index;
				}
				index++;
			}
		}
		return -1;
	}

	public bool IsItemPurchased(string inItemID)
	{
		return mPurchasedItems.Contains(inItemID);
	}
}
