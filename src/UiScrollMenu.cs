/// <summary>
/// A scrolling list menu; all its behaviour is UiMenu's.
/// </summary>
public class UiScrollMenu : UiMenu
{
	public UiScrollMenu() : base()
	{
	}
}
