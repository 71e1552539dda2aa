using UnityEngine;

/// <summary>
/// Item description whose text is drawn in its own rectangle (relative to the item).
/// </summary>
[System.Serializable]
public class UiItemInfoC : UiItemInfo
{
	public Rect		_TextRect;
}
