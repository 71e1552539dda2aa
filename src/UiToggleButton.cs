using UnityEngine;

/// <summary>
/// A button that stays up or down; a click flips it. Down, it shows its skin's active background.
/// </summary>
public class UiToggleButton : UiButton
{
	public bool		mIsUp		= true;

	public UiToggleButton( UiItemInfo info) : base( info)
	{
	}

	public bool IsUp()
	{
		return mIsUp;
	}

	public void SetStateUp( bool t)
	{
		mIsUp = t;
	}

	public override void OnClick()
	{
		mIsUp = !mIsUp;
	}

	protected override GUIStyleState GetSkinState()
	{
		if ( !mIsUp)	return mItemInfo._Skin.button.active;
		return base.GetSkinState();
	}
}
