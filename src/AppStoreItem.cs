using System;
using UnityEngine;

/// <summary>
/// Lets Unity save and edit these ID pairs inside other serialized objects.
/// </summary>
[Serializable]
public class AppStoreItem
{
	public string _AppStoreID; // Item ID in the app store

	public string _InventoryID; // Item ID in the game's inventory
}
