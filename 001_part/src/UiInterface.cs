using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A screen or dialog of items. Its items come from _ItemInfo when it is initialized (in Awake);
/// menus (UiMenu) attach themselves to it as its sub-interfaces.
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
	public UiItemInfo[]		_ItemInfo				= new UiItemInfo[0];

	// Every live interface.
	protected static List<UiInterface>	mInterfaceList;
	protected static Texture2D			mExclusiveMask;
	protected static bool				mInputProcessed		= false;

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
	public bool				mHasGameObject			= false;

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
		mInputProcessed = true;
	}

	// events

	public virtual void ProcessClicked( UiItem item)
	{
		throw new System.NotImplementedException();
	}

	public virtual void ProcessMouseDown( UiItem item)
	{
		throw new System.NotImplementedException();
	}

	public virtual void ProcessHoverExit( UiItem item)
	{
		throw new System.NotImplementedException();
	}

	// per frame

	public virtual void Update()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnGUI()
	{
		throw new System.NotImplementedException();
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
