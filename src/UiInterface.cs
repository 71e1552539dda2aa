using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A screen or dialog of items. Its items come from _ItemInfo when it is initialized (in Awake);
/// menus (UiMenu) attach themselves to it as its sub-interfaces.
/// Each frame the first interface to update runs the input of all live interfaces, highest
/// _Priority first (the newer first among equals): an item under the mouse becomes the mouse-over
/// item, the item under a released button the clicked one (ProcessClicked). Input stops for the
/// rest of the frame once MarkInputProcessed is called, and goes only to _GlobalExclusiveInt while
/// one is set. Positions are in the laid-out screen (_ScreenHorRes x _ScreenVerRes, origin top
/// left), scaled to the device's screen when drawn.
/// </summary>
public class UiInterface : MonoBehaviour
{
	public static UiInterface	_GlobalExclusiveInt		= null;

	public Vector2			_Pos;
	public int				_Priority				= 0;
	public bool				_Visible				= true;
	public bool				_Disabled				= false;
	public bool				_NotInteractive			= false;
	public Texture			_Background;
	public SnSound			_ClickSnSound			= new SnSound();
	// The resolution the interface was laid out for.
	public float			_ScreenHorRes			= 1024;
	public float			_ScreenVerRes			= 768;
	// Each with a text rectangle, which menus such as the name-part lists set.
	public UiItemInfoC[]	_ItemInfo				= new UiItemInfoC[0];

	// Every live interface.
	protected static List<UiInterface>	mInterfaceList;
	protected static Texture2D			mExclusiveMask;
	// The frame in which the input was used up, and the frame whose input has been run.
	protected static int				mInputProcessedFrame	= -1;
	protected static int				mUpdateFrame			= -1;

	[System.NonSerialized]
	public List<UiItem>		mItems					= new List<UiItem>();
	[System.NonSerialized]
	public List<UiMenu>		mMenus					= new List<UiMenu>();
	[System.NonSerialized]
	public UiInterface		mParentInterface;
	[System.NonSerialized]
	public Rect				mRect;
	[System.NonSerialized]
	public Rect				mBkRect;
	[System.NonSerialized]
	public UiItem			mClickedItem;
	[System.NonSerialized]
	public UiItem			mMouseOverItem;
	[System.NonSerialized]
	public UiItem			mMouseDownItem;
	[System.NonSerialized]
	public bool				mHasGameObject			= false;
	// Its Update has run, so it takes part in the input.
	[System.NonSerialized]
	protected bool			mLive					= false;

	public UiInterface()
	{
	}

	public UiInterface( Texture bkTexture, int priority)
	{
		_Background = bkTexture;
		_Priority = priority;
	}

	public virtual void Awake()
	{
		if ( mInterfaceList == null)
		{
			mInterfaceList = new List<UiInterface>();
		}
		if ( !mInterfaceList.Contains( this))
		{
			mInterfaceList.Add( this);
		}
		mHasGameObject = true;

		Initialize();
	}

	public virtual void Start()
	{
		mHasGameObject = true;
	}

	/// <summary>
	/// Sets up the interface and creates its items from _ItemInfo.
	/// </summary>
	public virtual void Initialize()
	{
		Initialize( _Background, _Priority);

		if ( _ItemInfo != null)
		{
			foreach ( UiItemInfo info in _ItemInfo)
			{
				AddItem( info);
			}
		}
	}

	/// <summary>
	/// Sets the background and priority; the interface covers its background, or the whole
	/// laid-out screen when it has none.
	/// </summary>
	public void Initialize( Texture bkTexture, int priority)
	{
		_Background = bkTexture;
		_Priority = priority;
		if ( mItems == null)	mItems = new List<UiItem>();
		if ( mMenus == null)	mMenus = new List<UiMenu>();

		if ( bkTexture != null)
		{
			mBkRect = new Rect( 0, 0, bkTexture.width, bkTexture.height);
			mRect = new Rect( _Pos.x, _Pos.y, bkTexture.width, bkTexture.height);
		}
		else
		{
			mBkRect = new Rect( 0, 0, 0, 0);
			mRect = new Rect( _Pos.x, _Pos.y, _ScreenHorRes, _ScreenVerRes);
		}
	}

	// items

	public UiItem AddItem( UiItemInfo info)
	{
		if ( info == null)	return null;
		return AddItem( UiItem.CreateItem( info));
	}

	public virtual UiItem AddItem( UiItem item)
	{
		if ( item == null)	return null;
		item.SetInterface( this);
		mItems.Add( item);
		return item;
	}

	public virtual UiItem3D AddItem( Transform obj, int px, int py, int priority)
	{
		UiItem3D item = new UiItem3D( obj, px, py, priority);
		AddItem( item);
		return item;
	}

	public virtual UiItem AddItemAt( int idx, UiItem item)
	{
		if ( item == null)	return null;
		if ( idx < 0)				idx = 0;
		if ( idx > mItems.Count)	idx = mItems.Count;
		item.SetInterface( this);
		mItems.Insert( idx, item);
		return item;
	}

	public virtual UiItem InsertItemAt( UiItem item, int idx)
	{
		return AddItemAt( idx, item);
	}

	public virtual bool RemoveItem( UiItem item)
	{
		if ( item == mClickedItem)		mClickedItem = null;
		if ( item == mMouseOverItem)	mMouseOverItem = null;
		return mItems.Remove( item);
	}

	public virtual void ClearItems()
	{
		mItems.Clear();
		mClickedItem = null;
		mMouseOverItem = null;
	}

	public int GetNumItems()
	{
		return mItems.Count;
	}

	public UiItem FindItemAt( int idx)
	{
		if ( idx < 0 || idx >= mItems.Count)	return null;
		return mItems[idx];
	}

	public int FindItemIndex( UiItem item)
	{
		return mItems.IndexOf( item);
	}

	/// <summary>
	/// Looks among the interface's own items first, then among their children.
	/// </summary>
	public UiItem FindItem( string inName)
	{
		foreach ( UiItem item in mItems)
		{
			if ( item.GetName() == inName)	return item;
		}
		foreach ( UiItem item in mItems)
		{
			UiItem found = item.FindChildItem( inName);
			if ( found != null)	return found;
		}
		return null;
	}

	/// <summary>
	/// A copy of the item (with its children), not added to any interface.
	/// </summary>
	public UiItem DuplicateItem( UiItem item)
	{
		if ( item == null)	return null;
		UiItem copy = item.Duplicate();
		copy.SetInterface( this);
		return copy;
	}

	public UiItem DuplicateItem( string inName)
	{
		return DuplicateItem( FindItem( inName));
	}

	public void AddMenu( UiMenu menu)
	{
		if ( !mMenus.Contains( menu))
		{
			mMenus.Add( menu);
		}
	}

	// state

	public bool IsVisible()
	{
		return _Visible;
	}

	public virtual void SetVisibility( bool t)
	{
		_Visible = t;
	}

	public virtual void Show( bool t)
	{
		SetVisibility( t);
	}

	public virtual void SetDisabled( bool t)
	{
		_Disabled = t;
	}

	public void Enable()
	{
		SetDisabled( false);
	}

	public void Disable()
	{
		SetDisabled( true);
	}

	public void SetInteractive( bool t)
	{
		_NotInteractive = !t;
	}

	public virtual void SetPosition( float px, float py)
	{
		_Pos.x = px;
		_Pos.y = py;
		UpdateMatrix();
	}

	public virtual void UpdateMatrix()
	{
		mRect.x = _Pos.x;
		mRect.y = _Pos.y;
	}

	public void SetClickedItem( UiItem item)
	{
		mClickedItem = item;
	}

	public void SetMouseOverItem( UiItem item)
	{
		mMouseOverItem = item;
	}

	/// <summary>
	/// Only inExclusive (and its menus) takes input while set; the mask is drawn behind it.
	/// null, null ends it.
	/// </summary>
	public static void SetExclusive( UiInterface inExclusive, Texture2D inMask)
	{
		_GlobalExclusiveInt = inExclusive;
		mExclusiveMask = inMask;
	}

	/// <summary>
	/// The input of this frame has been used; other interfaces leave it alone.
	/// </summary>
	public static void MarkInputProcessed()
	{
		mInputProcessedFrame = Time.frameCount;
	}

	/// <summary>
	/// Drawn enabled: not disabled, and no other interface is exclusive.
	/// </summary>
	public bool IsGUIEnabled()
	{
		if ( _Disabled)	return false;
		if ( mParentInterface != null)	return mParentInterface.IsGUIEnabled();
		return _GlobalExclusiveInt == null || _GlobalExclusiveInt == this;
	}

	/// <summary>
	/// Its items may take this frame's input.
	/// </summary>
	public bool IsInputActive()
	{
		if ( mInputProcessedFrame == Time.frameCount || !_Visible || _NotInteractive || !enabled)	return false;
		return IsGUIEnabled() && ( mParentInterface == null || mParentInterface.IsInputActive());
	}

	// screen

	/// <summary>
	/// The mouse in laid-out pixels, origin top left.
	/// </summary>
	public Vector2 GetMousePosition()
	{
		Vector3 m = Input.mousePosition;
		return new Vector2( m.x * _ScreenHorRes / Screen.width, ( Screen.height - m.y) * _ScreenVerRes / Screen.height);
	}

	/// <summary>
	/// A laid-out rectangle in the device's screen pixels.
	/// </summary>
	public Rect ToScreenRect( Rect r)
	{
		float sx = Screen.width / _ScreenHorRes;
		float sy = Screen.height / _ScreenVerRes;
		return new Rect( r.x * sx, r.y * sy, r.width * sx, r.height * sy);
	}

	// events

	/// <summary>
	/// An item was clicked: plays its click sound (else the interface's). Subclasses act on it.
	/// </summary>
	public virtual void ProcessClicked( UiItem item)
	{
		item.PlayClickSound( _ClickSnSound);
	}

	/// <summary>
	/// Called every frame while the mouse is held down on an item; subclasses act on it.
	/// </summary>
	public virtual void ProcessMouseDown( UiItem item)
	{
	}

	/// <summary>
	/// The mouse has left the item: it is no longer the mouse-over item.
	/// </summary>
	public virtual void ProcessHoverExit( UiItem item)
	{
		if ( mMouseOverItem == item)	mMouseOverItem = null;
	}

	// per frame

	public virtual void Update()
	{
		mLive = true;
		if ( mUpdateFrame != Time.frameCount)
		{
			mUpdateFrame = Time.frameCount;
			UpdateAll();
		}
	}

	// Runs the items of every live interface, highest priority (then the newest) first.
	static void UpdateAll()
	{
		if ( mInterfaceList == null)	return;
		mInterfaceList.RemoveAll( IsGone);
		List<UiInterface> list = new List<UiInterface>();
		for ( int i = mInterfaceList.Count - 1; i >= 0; i--)
		{
			UiInterface ui = mInterfaceList[i];
			if ( !ui.mLive || ui is UiMenu || !ui.enabled || !ui.gameObject.active)	continue;
			int at = list.Count;
			while ( at > 0 && list[at - 1]._Priority < ui._Priority)	at--;
			list.Insert( at, ui);
		}
		foreach ( UiInterface ui in list)
		{
			if ( ui != null)	ui.UpdateItems();
		}
	}

	static bool IsGone( UiInterface ui)
	{
		return ui == null;
	}

	/// <summary>
	/// Updates the items and menus (tweens, animation, mouse), then reports what the mouse did.
	/// </summary>
	protected void UpdateItems()
	{
		UiItem prevOver = mMouseOverItem;
		mClickedItem = null;
		mMouseOverItem = null;
		mMouseDownItem = null;
		if ( !_Visible)	return;

		for ( int i = 0; i < mItems.Count; i++)
		{
			mItems[i].Update();
		}
		for ( int i = 0; i < mMenus.Count; i++)
		{
			if ( mMenus[i] != null && mMenus[i].enabled)	mMenus[i].MenuUpdate();
		}

		if ( prevOver != null && prevOver != mMouseOverItem)	ProcessHoverExit( prevOver);
		if ( mMouseDownItem != null)	ProcessMouseDown( mMouseDownItem);
		UiItem clicked = mClickedItem;
		if ( clicked != null)
		{
			clicked.OnClick();
			ProcessClicked( clicked);
			for ( int i = 0; i < mMenus.Count; i++)
			{
				if ( mMenus[i] != null)	mMenus[i].ProcessClicked( clicked);
			}
		}
	}

	public virtual void OnGUI()
	{
		bool exclusive = _GlobalExclusiveInt == this;
		GUI.depth = exclusive ? -10000 : -_Priority;
		if ( !_Visible)	return;

		if ( exclusive && mExclusiveMask != null)
		{
			GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height), mExclusiveMask);
		}
		if ( _Background != null)
		{
			GUI.DrawTexture( ToScreenRect( new Rect( mBkRect.x + _Pos.x, mBkRect.y + _Pos.y, mBkRect.width, mBkRect.height)), _Background);
		}
		for ( int i = 0; i < mItems.Count; i++)
		{
			mItems[i].OnGUI();
		}
		for ( int i = 0; i < mMenus.Count; i++)
		{
			if ( mMenus[i] != null && mMenus[i].enabled)	mMenus[i].MenuOnGUI();
		}
		GUI.enabled = true;
		GUI.color = Color.white;
	}

	public virtual void OnDestroy()
	{
		if ( mInterfaceList != null)
		{
			mInterfaceList.Remove( this);
		}
		if ( _GlobalExclusiveInt == this)
		{
			SetExclusive( null, null);
		}
	}
}
