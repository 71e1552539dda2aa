/// <summary>
/// The lesson menu screen: lesson packets (mPacketMenu), locked lessons and a wait indicator.
/// </summary>
public class UiLessonMB : UiInterface
{
	public UiInterface	_WaitUI;

	[System.NonSerialized]
	public UiMenu		mPacketMenu;

	/// <summary>
	/// Opens the lesson menu.
	/// </summary>
	public void Show()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Whether the lesson of item is locked.
	/// </summary>
	public bool CheckLocked( UiItem item, bool inFullCheck)
	{
		throw new System.NotImplementedException();
	}

	public void ShowMessageDB( UiItem item)
	{
		throw new System.NotImplementedException();
	}
}
