using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One item of an interface: a bitmap and/or text at a position, with child items.
/// The bitmap and text live in mItemInfo, so a change there shows at once.
/// </summary>
public class UiItem
{
	public UiItemInfo		mItemInfo;
	public bool				mForceUpdate		= false;

	protected UiInterface	mInterface;
	protected UiItem		mParentItem;
	protected List<UiItem>	mChildren			= new List<UiItem>();

	protected string		mName				= string.Empty;
	protected Vector2		mPosition;
	protected Vector2		mSize;
	protected Vector2		mScale				= new Vector2(1, 1);
	protected Rect			mRect;
	protected int			mPriority;
	protected bool			mVisible			= true;
	protected bool			mDisabled			= false;
	protected bool			mInteractive		= true;
	protected bool			mCenterReg			= false;
	protected object		mUserData;
	protected Color			mColor				= Color.white;
	protected UiItemState	mState				= UiItemState.NORMAL;
	protected bool			mStateLocked		= false;

	protected AudioClip		mClickSoundClip;
	protected SnSettings	mClickSoundSettings;
	protected bool			mUseClickRect		= false;
	protected Rect			mClickRect;

	// tweens, advanced by Update
	protected bool			mMoving				= false;
	protected Vector2		mMoveFrom;
	protected Vector2		mMoveTo;
	protected float			mMoveDuration;
	protected float			mMoveTime;
	protected bool			mScaling			= false;
	protected Vector2		mScaleFrom;
	protected Vector2		mScaleTo;
	protected float			mScaleDuration;
	protected float			mScaleTime;
	protected bool			mColorBlending		= false;
	protected Color			mColorFrom;
	protected Color			mColorTo;
	protected int			mColorBlendFrames;
	protected int			mColorBlendFrame;

	public UiItem()
	{
		mItemInfo = new UiItemInfo();
	}

	public UiItem( UiItemInfo info)
	{
		mItemInfo = info;
		mName = info._Name;
		mPosition = info._Position;
		mSize = info._Size;
		mPriority = info._Priority;
		mVisible = info._Visible;
		mDisabled = info._Disabled;
		mInteractive = info._Interactive;
		mCenterReg = info._CenterReg;
		if ( info._ClickSnSound != null && info._ClickSnSound._AudioClip != null)
		{
			SetClickSound( info._ClickSnSound._AudioClip, info._ClickSnSound._Settings);
		}
		if ( info._ChildInfo != null)
		{
			foreach ( UiItemInfo childInfo in info._ChildInfo)
			{
				AddChildItem( CreateItem( childInfo));
			}
		}
		UpdateRect();
	}

	public UiItem( Texture t, float px, float py, int priority)
	{
		mItemInfo = new UiItemInfo();
		mItemInfo._Bitmap = t as Texture2D;
		if ( t != null)
		{
			mName = t.name;
			mItemInfo._Name = t.name;
		}
		mPosition = new Vector2( px, py);
		mPriority = priority;
		UpdateRect();
	}

	/// <summary>
	/// Builds the item of the kind that info names, with its children.
	/// </summary>
	public static UiItem CreateItem( UiItemInfo info)
	{
		switch ( info._Kind)
		{
		case UiItemInfo.Kind.BUTTON:		return new UiButton( info);
		case UiItemInfo.Kind.TOGGLE_BUTTON:	return new UiToggleButton( info);
		case UiItemInfo.Kind.TEXT:			return new UiText( info);
		case UiItemInfo.Kind.EDIT_BOX:		return new UiEditBox( info);
		case UiItemInfo.Kind.SLIDER_BAR:	return new UiSliderBar( info);
		case UiItemInfo.Kind.ANIM_2D:		return new UiAnim2D( info);
		}
		return new UiItem( info);
	}

	/// <summary>
	/// A copy of this item and its children with their own item info, not yet in any interface.
	/// </summary>
	public virtual UiItem Duplicate()
	{
		UiItem item = ( UiItem)MemberwiseClone();
		item.mItemInfo = mItemInfo.Clone();
		item.mParentItem = null;
		item.mChildren = new List<UiItem>();
		foreach ( UiItem child in mChildren)
		{
			item.AddChildItem( child.Duplicate());
		}
		return item;
	}

	public void SetInterface( UiInterface inInterface)
	{
		mInterface = inInterface;
		foreach ( UiItem child in mChildren)
		{
			child.SetInterface( inInterface);
		}
	}

	public string GetName()
	{
		return mName;
	}

	public void SetName( string inName)
	{
		mName = inName;
	}

	public int GetPriority()
	{
		return mPriority;
	}

	public string GetToolTipText()
	{
		return mItemInfo._ToolTip;
	}

	public object GetUserData()
	{
		return mUserData;
	}

	public void SetUserData( object inData)
	{
		mUserData = inData;
	}

	// children

	public void AddChildItem( UiItem item)
	{
		if ( item == null)	return;
		item.mParentItem = this;
		item.SetInterface( mInterface);
		mChildren.Add( item);
	}

	public UiItem GetParentItem()
	{
		return mParentItem;
	}

	public int GetNumChildren()
	{
		return mChildren.Count;
	}

	public UiItem FindChildItemAt( int idx)
	{
		if ( idx < 0 || idx >= mChildren.Count)	return null;
		return mChildren[idx];
	}

	/// <summary>
	/// Looks among the direct children first, then deeper.
	/// </summary>
	public UiItem FindChildItem( string inName)
	{
		foreach ( UiItem child in mChildren)
		{
			if ( child.mName == inName)	return child;
		}
		foreach ( UiItem child in mChildren)
		{
			UiItem found = child.FindChildItem( inName);
			if ( found != null)	return found;
		}
		return null;
	}

	// position, size

	public Vector2 GetPosition()
	{
		return mPosition;
	}

	public virtual void SetPosition( float px, float py)
	{
		mPosition.x = px;
		mPosition.y = py;
		UpdateRect();
	}

	/// <summary>
	/// Position on the interface's screen: the interface's _Pos plus the positions of the parents.
	/// </summary>
	public Vector2 GetScreenPosition()
	{
		Vector2 pos = mPosition;
		UiItem parent = mParentItem;
		while ( parent != null)
		{
			pos += parent.mPosition;
			parent = parent.mParentItem;
		}
		if ( mInterface != null)
		{
			pos.x += mInterface._Pos.x;
			pos.y += mInterface._Pos.y;
		}
		return pos;
	}

	public Vector2 GetScale()
	{
		return mScale;
	}

	public void SetScale( float sx, float sy)
	{
		mScale = new Vector2( sx, sy);
		UpdateRect();
	}

	public void SetScaleInPixels( float width, float height)
	{
		mSize = new Vector2( width, height);
		mScale = new Vector2( 1, 1);
		UpdateRect();
	}

	/// <summary>
	/// Width and height in pixels before scaling: the set size, else the bitmap's.
	/// </summary>
	public virtual Vector2 GetSize()
	{
		if ( mSize.x > 0 || mSize.y > 0)	return mSize;
		if ( mItemInfo._Bitmap != null)		return new Vector2( mItemInfo._Bitmap.width, mItemInfo._Bitmap.height);
		return mSize;
	}

	public void SetCenterReg( bool t)
	{
		mCenterReg = t;
		UpdateRect();
	}

	public void UpdateRect()
	{
		Vector2 size = GetSize();
		float w = size.x * mScale.x;
		float h = size.y * mScale.y;
		if ( mCenterReg)	mRect = new Rect( mPosition.x - w * 0.5f, mPosition.y - h * 0.5f, w, h);
		else				mRect = new Rect( mPosition.x, mPosition.y, w, h);
	}

	public void SetClickRect( bool inUse, Rect inRect)
	{
		mUseClickRect = inUse;
		mClickRect = inRect;
	}

	// look

	public void SetTexture( Texture t)
	{
		mItemInfo._Bitmap = t as Texture2D;
		UpdateRect();
	}

	public virtual void SetText( string inText)
	{
		mItemInfo._Text = inText;
	}

	public void SetState( UiItemState inState, bool inLock)
	{
		mState = inState;
		mStateLocked = inLock;
	}

	public void SetClickSound( AudioClip inClip, SnSettings inSettings)
	{
		mClickSoundClip = inClip;
		mClickSoundSettings = inSettings;
	}

	public AudioClip GetClickSoundClip()
	{
		return mClickSoundClip;
	}

	// state flags

	public bool IsVisible()
	{
		return mVisible;
	}

	public virtual void SetVisibility( bool t)
	{
		mVisible = t;
	}

	public bool IsDisabled()
	{
		return mDisabled;
	}

	public virtual void SetDisabled( bool t)
	{
		mDisabled = t;
	}

	public void Enable()
	{
		SetDisabled( false);
	}

	public void Disable()
	{
		SetDisabled( true);
	}

	public bool IsInteractive()
	{
		return mInteractive;
	}

	public void SetInteractive( bool t)
	{
		mInteractive = t;
	}

	/// <summary>
	/// Shows or hides the 3D objects of this item and of its children.
	/// </summary>
	public virtual void Set3DItemVisibilityRecursive( bool t, bool inForce)
	{
		foreach ( UiItem child in mChildren)
		{
			child.Set3DItemVisibilityRecursive( t, inForce);
		}
	}

	// tweens

	public void MoveTo( Vector2 to, float duration)
	{
		MoveTo( mPosition, to, duration);
	}

	public void MoveTo( Vector2 from, Vector2 to, float duration)
	{
		mMoveFrom = from;
		mMoveTo = to;
		mMoveDuration = duration;
		mMoveTime = 0;
		mMoving = true;
		SetPosition( from.x, from.y);
	}

	public void StopMoveTo()
	{
		mMoving = false;
	}

	public void ScaleTo( Vector2 from, Vector2 to, float duration)
	{
		mScaleFrom = from;
		mScaleTo = to;
		mScaleDuration = duration;
		mScaleTime = 0;
		mScaling = true;
		SetScale( from.x, from.y);
	}

	public void ColorBlendTo( Color from, Color to, int frames)
	{
		mColorFrom = from;
		mColorTo = to;
		mColorBlendFrames = frames;
		mColorBlendFrame = 0;
		mColorBlending = true;
		mColor = from;
	}

	// Advances the tweens by one frame; a finished move or scale is reported to the interface.
	protected void UpdateTweens()
	{
		if ( mMoving)
		{
			mMoveTime += Time.deltaTime;
			float f = mMoveDuration > 0 ? Mathf.Clamp01( mMoveTime / mMoveDuration) : 1f;
			Vector2 p = Vector2.Lerp( mMoveFrom, mMoveTo, f);
			SetPosition( p.x, p.y);
			if ( f >= 1f)
			{
				mMoving = false;
				SendToInterface( "EndMoveTo", this);
			}
		}
		if ( mScaling)
		{
			mScaleTime += Time.deltaTime;
			float f = mScaleDuration > 0 ? Mathf.Clamp01( mScaleTime / mScaleDuration) : 1f;
			Vector2 s = Vector2.Lerp( mScaleFrom, mScaleTo, f);
			SetScale( s.x, s.y);
			if ( f >= 1f)
			{
				mScaling = false;
				SendToInterface( "EndScaleTo", this);
			}
		}
		if ( mColorBlending)
		{
			mColorBlendFrame++;
			float f = mColorBlendFrames > 0 ? Mathf.Clamp01( ( float)mColorBlendFrame / mColorBlendFrames) : 1f;
			mColor = Color.Lerp( mColorFrom, mColorTo, f);
			if ( f >= 1f)	mColorBlending = false;
		}
	}

	/// <summary>
	/// Calls the interface's method of that name (as a message: nothing when it has none).
	/// </summary>
	protected void SendToInterface( string inMethod, params object[] inArgs)
	{
		if ( mInterface == null)	return;
		System.Type[] types = new System.Type[inArgs.Length];
		for ( int i = 0; i < inArgs.Length; i++)	types[i] = inArgs[i].GetType();
		System.Reflection.MethodInfo m = mInterface.GetType().GetMethod( inMethod, types);
		if ( m != null)	m.Invoke( mInterface, inArgs);
	}

	// input

	/// <summary>
	/// Where a click hits the item, in laid-out pixels.
	/// </summary>
	public Rect GetClickArea()
	{
		if ( !mUseClickRect)	return GetLayoutRect();
		Vector2 pos = GetScreenPosition();
		return new Rect( pos.x + mClickRect.x, pos.y + mClickRect.y, mClickRect.width, mClickRect.height);
	}

	/// <summary>
	/// Reports the mouse to the interface: the item under it is the mouse-over (and mouse-down)
	/// item, and the clicked one when the button is released. The later item (a child after its
	/// parent) wins; a disabled item takes the click away from those below it.
	/// </summary>
	protected virtual void UpdateInput()
	{
		if ( !mInteractive || mInterface == null || !mInterface.IsInputActive())	return;
		if ( !GetClickArea().Contains( mInterface.GetMousePosition()))	return;
		if ( mDisabled)
		{
			if ( Input.GetMouseButtonUp( 0))	mInterface.SetClickedItem( null);
			return;
		}
		mInterface.SetMouseOverItem( this);
		if ( Input.GetMouseButton( 0))		mInterface.mMouseDownItem = this;
		if ( Input.GetMouseButtonUp( 0))	mInterface.SetClickedItem( this);
	}

	/// <summary>
	/// The interface took the item's click (a toggle button flips here).
	/// </summary>
	public virtual void OnClick()
	{
	}

	public void PlayClickSound( SnSound inDefault)
	{
		AudioClip clip = mClickSoundClip;
		SnSettings settings = mClickSoundSettings;
		if ( clip == null && inDefault != null)
		{
			clip = inDefault._AudioClip;
			settings = inDefault._Settings;
		}
		if ( clip == null)	return;
		if ( settings == null)	SnChannel.Play( clip, true);
		else					SnChannel.Play( clip, settings._Pool, settings._Priority, true);
	}

	// per frame

	/// <summary>
	/// Input, tweens and animation of this item and its children for one frame. A hidden item
	/// (and its children) does nothing, unless mForceUpdate keeps its tweens running.
	/// </summary>
	public virtual void Update()
	{
		if ( !mVisible && !mForceUpdate)	return;
		UpdateTweens();
		if ( !mVisible)	return;
		UpdateInput();
		for ( int i = 0; i < mChildren.Count; i++)
		{
			mChildren[i].Update();
		}
	}

	/// <summary>
	/// The item's rectangle in laid-out pixels (its parents' and interface's offsets added).
	/// </summary>
	public Rect GetLayoutRect()
	{
		UpdateRect();
		Vector2 pos = GetScreenPosition();
		return new Rect( mRect.x + pos.x - mPosition.x, mRect.y + pos.y - mPosition.y, mRect.width, mRect.height);
	}

	protected Rect ToScreenRect( Rect r)
	{
		return mInterface != null ? mInterface.ToScreenRect( r) : r;
	}

	/// <summary>
	/// Draws the item, then its children; a hidden item hides its children too.
	/// </summary>
	public virtual void OnGUI()
	{
		if ( !mVisible)	return;
		GUI.enabled = !mDisabled && ( mInterface == null || mInterface.IsGUIEnabled());
		GUI.color = mColor;
		Draw( ToScreenRect( GetLayoutRect()));
		for ( int i = 0; i < mChildren.Count; i++)
		{
			mChildren[i].OnGUI();
		}
	}

	/// <summary>
	/// Draws the bitmap, then the text, in r (screen pixels). The first thing drawn carries the
	/// item's name.
	/// </summary>
	protected virtual void Draw( Rect r)
	{
		bool named = DrawTexture( r, GetDrawTexture());
		DrawText( r, named);
	}

	protected virtual Texture GetDrawTexture()
	{
		return mItemInfo._Bitmap;
	}

	protected bool DrawTexture( Rect r, Texture t)
	{
		if ( t == null)	return false;
		GUI.SetNextControlName( mName);
		GUI.DrawTexture( r, t);
		return true;
	}

	protected void DrawText( Rect r, bool named)
	{
		if ( string.IsNullOrEmpty( mItemInfo._Text))	return;
		UiItemInfoC infoC = mItemInfo as UiItemInfoC;
		if ( infoC != null && infoC._TextRect.width > 0)
		{
			Rect tr = ToScreenRect( infoC._TextRect);
			r = new Rect( r.x + tr.x, r.y + tr.y, tr.width, tr.height);
		}
		if ( !named)	GUI.SetNextControlName( mName);
		GUI.Label( r, mItemInfo._Text, mItemInfo._Skin != null ? mItemInfo._Skin.label : GUI.skin.label);
	}
}
