using System;

/// <summary>
/// One item of the slide store: its inventory ID, name, description, icon and price, and whether
/// the player owns it.
/// </summary>
[Serializable]
public class SlideStoreData
{
	public string	itemId;
	public string	itemName;
	public string	description;
	public string	iconName;
	public float	price;
	public bool		itemUnlocked;
}
