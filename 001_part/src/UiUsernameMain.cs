/// <summary>
/// The display-name picker: menus of name parts scrolled to a selection row.
/// </summary>
public class UiUsernameMain : UiInterface
{
	// Seconds between repeated scrolls while a scroll button is held.
	public float	_ScrollUpdateTime		= 0.1f;

	public bool IsUsernameSelected()
	{
		throw new System.NotImplementedException();
	}

	public void SetSelection()
	{
		throw new System.NotImplementedException();
	}
}
