using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The stores loaded so far, by store id. Load reads one (Data/Store/Store&lt;id&gt;.xml, a StoreData)
/// and tells the given object (OnStoreLoaded) when it is there.
/// </summary>
public static class ItemsInStoreData
{
	private static Dictionary<int, StoreData> mStores = new Dictionary<int, StoreData>();

	public static void Load(int inStoreID, GameObject inMsgObject)
	{
		RsResourceManager.Load("RS_DATA/Store/Store" + inStoreID + ".xml", delegate(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
		{
			if (inEvent == RsResourceLoadEvent.ERROR)
			{
				UtDebug.LogError("Store data missing: " + inURL);
				return;
			}
			mStores[inStoreID] = (StoreData)new XmlSerializer(typeof(StoreData)).Deserialize(new StringReader((string)inObject));
			if (inMsgObject != null)
			{
				inMsgObject.SendMessage("OnStoreLoaded", SendMessageOptions.DontRequireReceiver);
			}
		});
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

	// The item of that id in any store loaded, or null.
	public static ItemData FindItem(int inItemID)
	{
		foreach (StoreData store in mStores.Values)
		{
			ItemData item = store.FindItem(inItemID);
			if (item != null)
			{
				return item;
			}
		}
		return null;
	}
}
