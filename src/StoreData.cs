/*
 * A deserialized store; FindItem returns its first item with that id, skipping null entries, or
 * null when Items is null or has no match.
 */
using System;

/// <summary>
/// One store: its items.
/// </summary>
[Serializable]
public class StoreData
{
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
