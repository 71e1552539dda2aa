using UnityEngine;

/// <summary>
/// Serialized description of one item of an interface, as the scene or a prefab stores it.
/// UiInterface.AddItem(UiItemInfo) builds the item of kind _Kind from it.
/// </summary>
[System.Serializable]
public class UiItemInfo
{
	public enum Kind
	{
		ITEM,
		BUTTON,
		TOGGLE_BUTTON,
		TEXT,
		EDIT_BOX,
		SLIDER_BAR,
		ANIM_2D
	}

	[System.Serializable]
	public class AnimInfo
	{
		public string		_Name = string.Empty;
		public Texture2D[]	_Bitmaps;
		public float		_FrameRate = 10f;
	}

	public string		_Name = string.Empty;
	public Kind			_Kind = Kind.ITEM;
	public Vector2		_Position;
	// Width and height in pixels; zero takes the bitmap's size.
	public Vector2		_Size;
	public int			_Priority;
	public Texture2D	_Bitmap;
	public GUISkin		_Skin;
	public string		_Text = string.Empty;
	public string		_ToolTip = string.Empty;
	public bool			_Visible = true;
	public bool			_Disabled = false;
	public bool			_Interactive = true;
	public bool			_CenterReg = false;
	public SnSound		_ClickSnSound;
	public AnimInfo[]	_AnimInfo;
	public UiItemInfo[]	_ChildInfo;

	/// <summary>
	/// A copy of this description (same kind); arrays and references are shared.
	/// </summary>
	public UiItemInfo Clone()
	{
		return ( UiItemInfo)MemberwiseClone();
	}
}
