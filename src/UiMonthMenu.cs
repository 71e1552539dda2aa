public class UiMonthMenu : UiScrollMenu
{
	public LocaleString _DefaultText = new LocaleString("Month");

	public int GetCurrentMonth()
	{
		int num = base.GetSelectedItemIndex();
		num = num % 12 + 1;
		return num;
	}
}
