/// <summary>
/// Maps the selected item index to a month from 1 to 12; for example, index 13 gives 2.
/// </summary>
public class UiMonthMenu : UiScrollMenu
{
	public LocaleString _DefaultText = new LocaleString("Month");

	public int GetCurrentMonth()
	{
		return base.GetSelectedItemIndex() % 12 + 1;
	}
}
