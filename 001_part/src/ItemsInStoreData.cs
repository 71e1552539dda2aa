using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stores loaded so far, by store id. Load fetches one and tells the given object
/// (OnStoreLoaded) when it is there.
/// </summary>
public static class ItemsInStoreData
{
	private static Dictionary<int, StoreData> mStores = new Dictionary<int, StoreData>();

	public static void Load(int inStoreID, GameObject inMsgObject)
	{
		throw new System.NotImplementedException();
	}

	public static StoreData FindStore(int inStoreID)
	{
		StoreData store = null;
		mStores.TryGetValue(inStoreID, out store);
		return store;
	}

	public static ItemData[] GetItems(int inStoreID)
	{
		StoreData store = FindStore(inStoreID);
		if (store == null)
		{
			return null;
		}
		return store.Items;
	}
}
