/// <summary>
/// A menu in which one item is picked (SelectItem); mCategoryID is the inventory category it lists.
/// </summary>
public class UiSelectMenu : UiMenu
{
	[System.NonSerialized]
	protected int		mCategoryID		= 0;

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
