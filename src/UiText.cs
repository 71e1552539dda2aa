/// <summary>
/// An item that shows a text.
/// </summary>
public class UiText : UiItem
{
	public UiText( UiItemInfo info) : base( info)
	{
	}

	public string GetText()
	{
		return mItemInfo._Text;
	}
}
