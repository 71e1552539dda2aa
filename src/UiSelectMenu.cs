/// <summary>
/// A menu in which one item is picked (SelectItem); mCategoryID is the inventory category it lists.
/// Each item's name is the id of what it stands for (its UiSelectItemData).
/// </summary>
public class UiSelectMenu : UiMenu
{
	[System.NonSerialized]
	protected int		mCategoryID		= 0;

	public override void Initialize( UiInterface parentInt)
	{
		base.Initialize( parentInt);
		foreach ( UiItem item in mItems)
		{
			UiSelectItemData data = new UiSelectItemData();
			data._ItemID = int.Parse( item.GetName());
			item.SetUserData( data);
		}
	}

	public virtual void SelectItem( UiItem item)
	{
		SetSelectedItem( item);
	}

	public override void ProcessSelected( UiItem item, int idx)
	{
		base.ProcessSelected( item, idx);
		SelectItem( item);
	}
}
