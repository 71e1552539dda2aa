/// <summary>
/// Makes the UI items that stand for bundle items while their resources load.
/// </summary>
public static class CoBundleLoader
{
	public static UiItem GetLoadingItemStatic(CoBundleItemData inItemData)
	{
		UiItem item = new UiItem();
		item.SetUserData(inItemData);
		inItemData.SetItem(item);
		return item;
	}
}
