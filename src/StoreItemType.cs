/// <summary>
/// Store item kinds; values run 0 (CHAR) to 4 (ITEM_TYPE_LESSON) in order.
/// </summary>
public enum StoreItemType
{
	CHAR,
	RIDE,
	WEAPON,
	ITEM_TYPE_CHAR,
	ITEM_TYPE_LESSON
}
