using UnityEngine;

/// <summary>
/// A clickable item drawn with its bitmap or with the button style of its skin.
/// </summary>
public class UiButton : UiItem
{
	protected bool		mFlashing			= false;
	protected float		mFlashInterval;
	protected int		mFlashCount;
	protected bool		mFlashOn;
	protected float		mFlashTime;

	public UiButton( UiItemInfo info) : base( info)
	{
	}

	public UiButton( Texture t, float px, float py, int priority) : base( t, px, py, priority)
	{
	}

	/// <summary>
	/// Takes up a (new) skin, position and priority.
	/// </summary>
	public void Initialize( GUISkin skin, float px, float py, int priority)
	{
		mItemInfo._Skin = skin;
		mPriority = priority;
		SetPosition( px, py);
	}

	public override Vector2 GetSize()
	{
		Vector2 size = base.GetSize();
		if ( size.x <= 0 && size.y <= 0 && mItemInfo._Skin != null && mItemInfo._Skin.button.normal.background != null)
		{
			Texture2D bk = mItemInfo._Skin.button.normal.background;
			size = new Vector2( bk.width, bk.height);
		}
		return size;
	}

	/// <summary>
	/// Flashes every interval seconds, count times (-1: until StopFlashing).
	/// </summary>
	public void StartFlashing( float interval, int count, bool inFlashOn)
	{
		mFlashing = true;
		mFlashInterval = interval;
		mFlashCount = count;
		mFlashOn = inFlashOn;
		mFlashTime = 0;
	}

	public void StopFlashing()
	{
		mFlashing = false;
	}

	public override void Update()
	{
		if ( mFlashing && mFlashInterval > 0)
		{
			mFlashTime += Time.deltaTime;
			while ( mFlashing && mFlashTime >= mFlashInterval)
			{
				mFlashTime -= mFlashInterval;
				mFlashOn = !mFlashOn;
				if ( !mFlashOn && mFlashCount > 0 && --mFlashCount == 0)	mFlashing = false;
			}
		}
		base.Update();
	}

	/// <summary>
	/// The skin's background for the button's state (pressed or ACTIVE, mouse over or flashing,
	/// normal).
	/// </summary>
	protected virtual GUIStyleState GetSkinState()
	{
		GUIStyle style = mItemInfo._Skin.button;
		if ( mState == UiItemState.ACTIVE || ( mInterface != null && mInterface.mMouseDownItem == this))	return style.active;
		if ( ( mFlashing && mFlashOn) || ( mInterface != null && mInterface.mMouseOverItem == this))	return style.hover;
		return style.normal;
	}

	protected override Texture GetDrawTexture()
	{
		if ( mItemInfo._Bitmap == null && mItemInfo._Skin != null)	return GetSkinState().background;
		return mItemInfo._Bitmap;
	}

	/// <summary>
	/// Drawn as a button (its click is taken in Update, not here); a flashing button lights up
	/// (its skin's hover look, tinted yellow) every other interval.
	/// </summary>
	protected override void Draw( Rect r)
	{
		if ( mFlashing && mFlashOn)	GUI.color = Color.yellow;
		GUI.SetNextControlName( mName);
		GUI.Button( r, new GUIContent( mItemInfo._Text, GetDrawTexture()), GUIStyle.none);
	}
}
