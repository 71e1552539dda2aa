/// <summary>
/// User data of an item of a UiSelectMenu: the id of what it stands for.
/// </summary>
public class UiSelectItemData
{
	public int		_ItemID;
}
