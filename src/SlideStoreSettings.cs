using System;

/// <summary>
/// Everything the slide store sells, one list per category, and the order of the categories.
/// </summary>
[Serializable]
public class SlideStoreSettings
{
	public CategoryOrder[]	categoryOrderList;
	public GemsData[]		gemsDataList;
	public CharacterData[]	characterDataList;
	public RiderData[]		riderDataList;
	public ThemeData[]		themeDataList;
	public ContentData[]	contentDataList;
}
