/// <summary>
/// The two states that UiItem.SetState can give an item, optionally locked.
/// </summary>
public enum UiItemState
{
	NORMAL,
	ACTIVE
}
