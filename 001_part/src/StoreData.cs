using System;

/// <summary>
/// One store: its id and its items.
/// </summary>
[Serializable]
public class StoreData
{
	public int StoreID;
	public ItemData[] Items;

	public ItemData FindItem(int inItemID)
	{
		if (Items == null)
		{
			return null;
		}
		for (int i = 0; i < Items.Length; i++)
		{
			if (Items[i] != null && Items[i].ItemID == inItemID)
			{
				return Items[i];
			}
		}
		return null;
	}
}
