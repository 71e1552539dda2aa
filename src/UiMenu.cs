/*
 * Scrolling grid menu that sits inside a parent UiInterface and lays its items out in rows or
 * columns, offset by one scroll position, mScrollPos. Start finds the parent, builds the items and
 * registers with the parent and with TouchManager. Scroll buttons, drags and flicks all go through
 * Scroll, which moves mScrollPos and keeps an optional slider in step. MenuUpdate and MenuOnGUI
 * walk the items each pass, hide those outside the menu, and briefly move each visible item into
 * screen space to update or draw it. Any change to the items or the scroll offset sets
 * pViewChanged, and Update answers it by calling LoadItemsInView.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UiMenu : UiInterface,  ITouchCallback
{
	/// <summary>
	/// When non-empty, Initialize builds one item per texture, named after it, and ignores
	/// _ItemInfo.
	/// </summary>
	public Texture[]	_BitmapList;
	public bool			_ScaleInPixels	   		= false;
	/// <summary>
	/// When true, scroll steps move a whole page of rows or columns instead of one.
	/// </summary>
	public bool			_PageFlip				= false;
	public Texture		_HighlightTexture;
	public Texture		_SelectedTexture;
	/// <summary>
	/// When true, the click skin is drawn before the item, so it sits behind it; otherwise it is
	/// drawn over it.
	/// </summary>
	public bool			_ClickSkinAsBkg			= false;
	public GUISkin      _ClickSkin;
	/// <summary>
	/// When true, GetItemRect fills each column with _NumRowOrCol items and columns advance to the
	/// right, so scrolling uses mScrollPos.x; otherwise items fill rows and scrolling is vertical.
	/// </summary>
	public bool			_IsRow					= false;
	public bool			_UsePriority			= false;
	
	/// <summary>
	/// Seconds of flick momentum left; Update calls Scroll every frame while this is above zero.
	/// </summary>
	protected float		mTimeInterval; 
	/// <summary>
	/// Sign of the last flick, +1 or -1, kept between flicks.
	/// </summary>
	protected float		mScrollDir;
	/// <summary>
	/// Signed step, in item sizes, that Update passes to Scroll on each frame of a flick.
	/// </summary>
	protected float		mScrollSpeed;
	
	[System.NonSerialized]
	public bool         mRendered				= false;
	[System.NonSerialized]
	public UiItem 		mTabBtn;
	[System.NonSerialized]
	protected UiItem 		mUpBtn;
	[System.NonSerialized]
	protected UiItem 		mDnBtn;
	[System.NonSerialized]
	public UiSliderBar 	mSliderItem		= null;
	[System.NonSerialized]
	protected UiItem		mSelectedItem;
	
	public string 		_ParentInterfaceName	= string.Empty;
	public string		_ParentBtnName			= string.Empty;
	public string 		_ScrollPrevBtnName		= string.Empty;
	public string 		_ScrollNextBtnName		= string.Empty;
	public string 		_SliderName				= string.Empty;
	
	/// <summary>
	/// Item scale, applied only when x is above zero (0.001 in the AddItem paths); y is the second
	/// scale value.
	/// </summary>
	public Vector3		_Scale					= new Vector3(0,0,0);
	
	/// <summary>
	/// Menu-relative visible area; mRect holds the same rectangle moved by _Pos.
	/// </summary>
	public Rect			_MenuRect				= new Rect(0,0,80,480);
	/// <summary>
	/// Rebuilt in Initialize: for the defaults (menu 80x480, item 80x80) it becomes x -40, y -40,
	/// width 40, height 440.
	/// </summary>
	public Rect			_ClipMenuRect			= new Rect(0,0,80,480);
	public Rect 		_ItemRect				= new Rect(0,0,80,80);
	/// <summary>
	/// Offset and size of the highlight or selected texture relative to an item's slot; a width of
	/// 0 is replaced by the item size in Initialize.
	/// </summary>
	public Rect			_HighlightSelectedRect	= new Rect(0,0,0,0);
	/// <summary>
	/// Offset and size of the click skin relative to an item's slot; a width of 0 means the whole
	/// slot.
	/// </summary>
	public Rect			_ClickSkinRect			= new Rect(0,0,0,0);
	/// <summary>
	/// Items per column when _IsRow, else per row; it is used as a divisor throughout, so it must
	/// be at least 1.
	/// </summary>
	public int 			_NumRowOrCol			= 1;
	/// <summary>
	/// OnFlick divides the flick magnitude by _ScrollLimitMag and clamps it to [_ScrollMin,
	/// _ScrollMax] for the step, and divides it by _TimeLimitMag and clamps it to [_MinTime,
	/// _MaxTime] for the duration.
	/// </summary>
	public float		_ScrollMin				= 0.1f;
	public float		_ScrollMax				= 0.5f;
	public float		_TimeLimitMag			= 500f;
	public float		_ScrollLimitMag			= 100f;
	public float		_MaxTime				= 1f;
	public float		_MinTime				= 0.2f;
	
	/// <summary>
	/// Finger that owns the current drag; -1 means none.
	/// </summary>
	protected int	    mFingerId			= -1;
	
	[System.NonSerialized]
	public bool			pViewChanged = true;
	
	[System.NonSerialized]
	protected   Vector2	    mScrollPos = new Vector2(0,0);
	
	// constructor
	public UiMenu()
	{
		
	}
	
	/// <summary>
	/// Goes straight to the full Initialize, so no items from _BitmapList or _ItemInfo are created
	/// and the clip rect is not rebuilt.
	/// </summary>
	public UiMenu( UiInterface parentInt, UiItem tabItem, Rect menuRect, Rect itemRect, GUISkin clickSkin, 
					Texture bkTexture, int priority, Texture hlTexture, Texture slTexture)
		: base( bkTexture, priority)
	{
		Initialize( parentInt, tabItem, menuRect, itemRect, clickSkin, bkTexture, priority, hlTexture, slTexture);
	}
	
	public override void Awake()
	{
		if (mInterfaceList == null)
		{
            mInterfaceList = new List<UiInterface>();
		}
		
		// The Contains check keeps a menu from being listed twice in the shared list if Awake runs
		// again.
		if (!mInterfaceList.Contains(this))
		{
			mInterfaceList.Add(this);
		}
	}
	
	public override void Start()
	{
		// The parent is looked up by component type name on this same GameObject.
		UiInterface parentInt = ( UiInterface) gameObject.GetComponent( _ParentInterfaceName);
		if ( parentInt == null)
		{
			Debug.LogError( "Menu parent " + _ParentInterfaceName + " not found");
		}
		
		// On a null parent this only logs and returns, so nothing is built, yet the touch listener
		// below is still added.
		Initialize( parentInt);
		
		// added to make sure the HasGameObject flag in mInterfaceList is true
		mHasGameObject = true;
		
		// Touch events come in at menu priority; OnDestroy removes the listener again.
		TouchManager.AddListener( this, (int) UiUserEventsPriority.UI_EVENTS_PRIORITY_MENU);
		
        if (parentInt != null)
        {
            _ScreenHorRes = parentInt._ScreenHorRes;
            _ScreenVerRes = parentInt._ScreenVerRes;
        }
	}
	
	/// <summary>
	/// Returns to the first row or column, clears the selection and resets and hides the slider.
	/// </summary>
	public virtual void ResetMenu()
	{
		pViewChanged = true;
		mScrollPos = new Vector2(0,0);
		mSelectedItem = null;
		if ( mSliderItem != null)
		{
			mSliderItem.SetSliderPosition( 0);
			mSliderItem.SetVisibility( false);
		}
	}
	
	public override void UpdateMatrix()
	{
	}
	
	/// <summary>
	/// Order matters: the full Initialize registers the menu with the parent and sets mRect before
	/// any items, scroll buttons or slider are attached.
	/// </summary>
	public virtual void Initialize( UiInterface parentInt)
	{
		if (parentInt == null)
		{
			Debug.LogError("!!!! Missing menu parent setting for " + gameObject.name);
			return;
		}
		_ClipMenuRect = _MenuRect;
		_ClipMenuRect.x	= _ItemRect.width * -0.5f;
		_ClipMenuRect.y = _ItemRect.height * -0.5f;
		_ClipMenuRect.width	-= _ItemRect.width * 0.5f;
		_ClipMenuRect.height -= _ItemRect.height * 0.5f;
		
		// The parent's item named _ParentBtnName becomes mTabBtn.
		Initialize( parentInt, parentInt.FindItem( _ParentBtnName), _MenuRect, _ItemRect, _ClickSkin,
					_Background, _Priority, _HighlightTexture, _SelectedTexture);
	
		UiItem item = null;
		if ( _BitmapList.Length > 0)
		{
			foreach ( Texture t in _BitmapList)
			{
				// With a click skin, items are plain UiItem and RenderClickSkin draws a GUI button
				// over each slot.
				if (_ClickSkin)
				{
					item = new UiItem( t, _ItemRect.x, _ItemRect.y, _Priority);
				}
				else // if no click skin, use UiButton
				{
					item = new UiButton( t, _ItemRect.x, _ItemRect.y, _Priority);
				}
				// AddItem below applies the same scale again when x is above 0.001.
				if ( _Scale.x > 0)
				{
					if ( _ScaleInPixels)	item.SetScaleInPixels( _Scale.x, _Scale.y);
					else					item.SetScale( _Scale.x, _Scale.y);
				}
				item.SetName( t.name);
				AddItem( item);
				item.SetCenterReg(true);
			}
		}
		else
		{
			// Used only when _BitmapList is empty.
			foreach ( UiItemInfo info in _ItemInfo)
			{
				item = AddItem( info);
				item.SetCenterReg(true);
			}
		}
		
		// Only the previous-button name is checked; the next button is looked up by name without a
		// check.
		if ( _ScrollPrevBtnName.Length > 0)
		{
			SetScrollButtons( parentInt.FindItem(_ScrollPrevBtnName), parentInt.FindItem(_ScrollNextBtnName), _PageFlip);
		}
		if ( _SliderName.Length > 0)
		{
			SetSlider( ( UiSliderBar)parentInt.FindItem(_SliderName));
		}

		SetVisibility( _Visible);
		if ( _Disabled)	Disable();
		else			Enable();
		
		// Only the size is filled in; the offset stays at 0,0, so the texture covers the slot
		// exactly.
		if ( _HighlightSelectedRect.width == 0)
		{
			_HighlightSelectedRect.width = _ItemRect.width;
			_HighlightSelectedRect.height = _ItemRect.height;
		}
	}

	/// <summary>
	/// parentInt must not be null, since AddMenu is called on it.
	/// </summary>
	public void Initialize( UiInterface parentInt, UiItem tabItem, Rect menuRect, Rect itemRect, GUISkin clickSkin, 
							Texture bkTexture, int priority, Texture hlTexture, Texture slTexture)
	{
		Initialize( bkTexture, priority);
		
		mTabBtn = tabItem;
		mRect = menuRect;
		// mRect is kept in screen space by adding _Pos. Per-item rectangles from GetItemRect stay
		// menu-relative, and _Pos is added again where an item's screen position is worked out.
		mRect.x += _Pos.x;	mRect.y += _Pos.y;
		// The background rect gets the same _Pos shift as mRect.
		mBkRect.x += _Pos.x; mBkRect.y += _Pos.y;
		_ItemRect = itemRect;
		_ClickSkin = clickSkin;
        _HighlightTexture = hlTexture;
        _SelectedTexture = slTexture;
		parentInt.AddMenu( this);
		mParentInterface = parentInt;
		SetVisibility( _Visible);
		if ( _Disabled)	Disable();
		else			Enable();
		
	}
	
	/// <summary>
	/// Clearing the items also scrolls back to the start and drops the selection, so no stale
	/// offset outlives the list.
	/// </summary>
	public override void ClearItems()
	{
		base.ClearItems();
		
		ResetMenu();
	}
	
	/// <summary>
	/// Each item gets centre registration, the menu scale, and the menu click sound only when it
	/// has no click sound of its own.
	/// </summary>
	public override UiItem AddItemAt( int idx, UiItem item)
	{
		pViewChanged = true;
		UiItem retVal = base.AddItemAt( idx, item);
		item.SetCenterReg(true);
		if ( _Scale.x > 0.001f)
		{
			if ( _ScaleInPixels)	item.SetScaleInPixels( _Scale.x, _Scale.y);
			else					item.SetScale( _Scale.x, _Scale.y);
		}
		
		if ( _ClickSnSound._AudioClip != null && item.GetClickSoundClip() == null)
		{
			item.SetClickSound( _ClickSnSound._AudioClip, _ClickSnSound._Settings);
		}
		return retVal;
	}
	
	public override UiItem AddItem( UiItem item)
	{
		pViewChanged = true;
		UiItem retVal = base.AddItem( item);
		item.SetCenterReg(true);
		if ( _Scale.x > 0.001f)
		{
			if ( _ScaleInPixels)	item.SetScaleInPixels( _Scale.x, _Scale.y);
			else					item.SetScale( _Scale.x, _Scale.y);
		}

		if ( _ClickSnSound._AudioClip != null && item.GetClickSoundClip() == null)
		{
			item.SetClickSound( _ClickSnSound._AudioClip, _ClickSnSound._Settings);
		}
		
		return retVal;
	}
	
	/// <summary>
	/// SetVisibility below hides the whole menu, not just the new item, whenever a 3D item is
	/// added.
	/// </summary>
	public UiItem3D AddItem( Transform obj, int px, int py, int priority, bool setSelflite)
	{
		pViewChanged = true;
		UiItem3D retVal = base.AddItem( obj, px, py, priority);

		SetVisibility( false);	// disable it to hide 3D object
		
		if ( setSelflite)
		{
			UtUtilities.SetObjectSelfLite( obj, true);
		}
		return retVal;
	}
	
	/// <summary>
	/// Same as the overload above, but self-lite is always turned on.
	/// </summary>
	public override UiItem3D AddItem( Transform obj, int px, int py, int priority)
	{
		pViewChanged = true;
		UiItem3D retVal = base.AddItem( obj, px, py, priority);

		SetVisibility( false);	// disable it to hide 3D object
		UtUtilities.SetObjectSelfLite( obj, true);
		
		return retVal;
	}
	
	/// <summary>
	/// Returns the item passed in rather than the base call's result.
	/// </summary>
	public override UiItem InsertItemAt( UiItem item, int idx)
	{
		pViewChanged = true;
		base.InsertItemAt( item, idx);
		item.SetCenterReg(true);
		if ( _Scale.x > 0.001f)
		{
			if ( _ScaleInPixels)	item.SetScaleInPixels( _Scale.x, _Scale.y);
			else					item.SetScale( _Scale.x, _Scale.y);
		}
		
		if ( _ClickSnSound._AudioClip != null && item.GetClickSoundClip() == null)
		{
			item.SetClickSound( _ClickSnSound._AudioClip, _ClickSnSound._Settings);
		}
		return item;
	}
	
	public void SetSlider( UiSliderBar slider)
	{
		mSliderItem = slider;
	}
	
	/// <summary>
	/// Maps slider 0..1 to a top index without moving the slider back. With 20 items, 2 per row,
	/// 480/80 = 6 rows shown: 10 rows minus 6 leaves 4 scrollable, so 0.5 gives index 4 and scroll
	/// y 160.
	/// </summary>
	public virtual void UpdateSliderVal( float val) // 0 ~ 1
	{
		int totalRowOrCol = GetNumItems() / _NumRowOrCol;
		int mod = GetNumItems() % _NumRowOrCol;
		if ( mod != 0)	totalRowOrCol++;
		
		int numRowOrColToShow = 0;

		if ( _IsRow)	numRowOrColToShow = Mathf.RoundToInt( _MenuRect.width / _ItemRect.width);
		else			numRowOrColToShow = Mathf.RoundToInt( _MenuRect.height / _ItemRect.height);
		
		totalRowOrCol -= numRowOrColToShow;
		
		SetTopItemIdxNoSliderUpdate((int)(totalRowOrCol * val * _NumRowOrCol));
	}
	
	public void SetRowCol( bool isCol, int num)
	{
		// isCol true turns _IsRow off, so items fill rows and the menu scrolls vertically.
		_IsRow = !isCol;
		_NumRowOrCol = num;
	}
	
	public void SetScrollButtons( UiItem upbtn, UiItem dnbtn, bool pageflip)
	{
		mUpBtn = upbtn;
		mDnBtn = dnbtn;
		
		_PageFlip = pageflip;
	}
	
	public void SetSelectedItem( UiItem item)
	{
		mSelectedItem = item;
	}
	
	public int GetSelectedItemIndex()
	{
		// Returns -1 when nothing is selected.
		if ( mSelectedItem == null) return -1;
		return FindItemIndex( mSelectedItem);
	}
	
	public UiItem GetSelectedItem()
	{
		return mSelectedItem;
	}
	
	public virtual void ProcessSelected( UiItem item, int idx)
	{
		mSelectedItem = item;
	}
	
	/// <summary>
	/// Tests whether r2 overlaps a w-by-h box at the origin, with edges counted as whole pixels.
	/// With w 80, a rect at x 80 fails (79 &lt; 80), and a rect at x -80 with width 80 fails (0
	/// &gt; -1).
	/// </summary>
	private bool RectCollides( float w, float h, Rect r2)
	{
		bool retVal;
		if ( 0 > r2.x + r2.width - 1 || w - 1 < r2.x || 0 > r2.y + r2.height - 1 || h - 1 < r2.y)
		{
			retVal = false;
		}
		else
		{
			retVal = true;
		}
		return retVal;
	}
	
	/// <summary>
	/// Integer division snaps the index to the start of its row or column: index 5 with 2 per line
	/// gives shift 2, so an 80-pixel item gives offset 160.
	/// </summary>
	private void SetTopItemIdxNoSliderUpdate( int idx)
	{
		pViewChanged = true;
		int rowOrColShift = idx / _NumRowOrCol;
		if ( _IsRow)
		{
			mScrollPos.x = _ItemRect.width * rowOrColShift;
		}
		else
		{
			mScrollPos.y = _ItemRect.height * rowOrColShift;
		}
	}
	
	/// <summary>
	/// With 20 items, 2 per row, 6 rows shown and scroll y 160, the value is 160 / (4 * 80) = 0.5.
	/// </summary>
	public void SyncSlider()
	{
		if ( mSliderItem == null)	return;
		float val = 0;
		
		int totalRowOrCol = GetNumItems() / _NumRowOrCol;
		int mod = GetNumItems() % _NumRowOrCol;
		if ( mod != 0)	totalRowOrCol++;
		
		int numRowOrColToShow;

		if ( _IsRow)
		{
			numRowOrColToShow = Mathf.RoundToInt( _MenuRect.width / _ItemRect.width);	
			// Inverse of UpdateSliderVal: the scroll offset divided by the maximum scrollable
			// offset. When every row or column fits, nothing scrolls and the slider stays at 0.
			if ( totalRowOrCol > numRowOrColToShow)
				val = mScrollPos.x / ( ( totalRowOrCol - numRowOrColToShow) * _ItemRect.width);
		}
		else
		{
			numRowOrColToShow = Mathf.RoundToInt( _MenuRect.height / _ItemRect.height);
			if ( totalRowOrCol > numRowOrColToShow)
				val = mScrollPos.y / ( ( totalRowOrCol - numRowOrColToShow) * _ItemRect.height);
		}
		
		mSliderItem.SetSliderPosition( val);
	}
	
	/// <summary>
	/// Unlike UpdateSliderVal, this also moves the slider to match.
	/// </summary>
	public virtual void SetTopItemIdx( int idx)
	{
		SetTopItemIdxNoSliderUpdate( idx);
		SyncSlider();
	}
	
	/// <summary>
	/// Rounds the offset to the nearest line: y 170 with 80-pixel items gives 2 lines, times 2 per
	/// line, which is index 4.
	/// </summary>
	public virtual int GetTopItemIdx()
	{
		int rowOrColShift;
		if ( _IsRow)
		{
			rowOrColShift = Mathf.RoundToInt( mScrollPos.x / _ItemRect.width);
		}
		else
		{
			rowOrColShift = Mathf.RoundToInt( mScrollPos.y / _ItemRect.height);
		}
		
		return rowOrColShift * _NumRowOrCol;
	}
	
	public UiItem GetTopItem()
	{
		int idx = GetTopItemIdx();
		if ( idx >= 0 && idx < mItems.Count)
		{
			return mItems[idx];
		}
		return null;
	}
	
	public virtual void OnScrolled( float dir)
	{
		pViewChanged = true;
	}
	
	/// <summary>
	/// Positive dir moves toward the start and negative toward the end; fractional dir from drags
	/// and flicks moves part of an item. The slider and OnScrolled react only when the offset
	/// actually changed.
	/// </summary>
	public virtual void Scroll( float dir)
	{
		Vector2 oldScrollPos = mScrollPos;
		if ( _IsRow)
		{
			ScrollLR( dir);
		}
		else
		{
			ScrollUD( dir);
		}
		
		if ( oldScrollPos != mScrollPos)
		{
			SyncSlider();
			OnScrolled( dir);
		}
	}
	
	public int GetCurPageNo()
	{
		int numPerPage = GetNumItemsPerPage();
		if ( numPerPage > 0)
		{
			return GetTopItemIdx() / numPerPage;
		}
		return 0;
	}
	
	/// <summary>
	/// Rounds up: 13 items at 12 per page gives (12 / 12) + 1 = 2. With 0 items, -1 / 12 truncates
	/// to 0, which still gives 1 page.
	/// </summary>
	public int GetNumPages()
	{
		int numItems = GetNumItems();
		int numPerPage = GetNumItemsPerPage();
			
		return ( numItems - 1) / numPerPage + 1;
	}
	
	/// <summary>
	/// Visible lines are rounded, not floored: 480 / 80 = 6 rows, times 2 per row, gives 12 items.
	/// </summary>
	public int GetNumItemsPerPage()
	{
		int numRowOrColToShow;
		
		if ( _IsRow)
		{
			numRowOrColToShow = Mathf.RoundToInt( _MenuRect.width / _ItemRect.width);	
		}
		else
		{
			numRowOrColToShow = Mathf.RoundToInt( _MenuRect.height / _ItemRect.height);
		}
		
		return numRowOrColToShow * _NumRowOrCol;
	}
	
	/// <summary>
	/// A step that would go past either end is dropped, not clamped. Without page flip, with total
	/// height 800, view 480 and y 320, dir -1 tries 400, leaves only 400 &lt; 480 and is rejected,
	/// so 320 is the last position.
	/// </summary>
	public void ScrollUD( float dir)
	{
		int totalDiv = mItems.Count / _NumRowOrCol;
		if ( mItems.Count % _NumRowOrCol > 0) totalDiv++;
		float totalHeight = totalDiv * _ItemRect.height;
		
		// When everything fits, scrolling toward the end does nothing.
		if ( mRect.height >= totalHeight && dir <0)
		{
			return;
		}
		
		if ( _PageFlip)
		{
			int numDivPerPage = Mathf.RoundToInt( mRect.height / _ItemRect.height);
			// A view that is not a whole number of items tall counts as one row more per page.
			if ( mRect.height > _ItemRect.height * numDivPerPage)	numDivPerPage++;
			
			float amount = mScrollPos.y - dir * numDivPerPage * _ItemRect.height;
			
			if ( dir < 0) // scrolling down
			{
				// Page steps toward the end are accepted while the new offset is still inside the
				// content, so the last page may be partly empty.
				if ( amount < totalHeight)
				{
					mScrollPos.y = amount;
				}
			}
			else // scrolling up
			{
				if ( amount >= 0)
				{
					mScrollPos.y = amount;
				}
			}
		}
		// skip whole page scrolling
		else
		{
			float amount = mScrollPos.y - dir * _ItemRect.height;
			
			if ( dir < 0) // scrolling down
			{
				if ( (totalHeight - amount) >= mRect.height)
				{
					mScrollPos.y = amount;
				}
			}
			else // scrolling up
			{
				// Toward the start, a step below 0 is dropped: y 40 with dir 1 would give -40, so
				// the offset stays at 40.
				if ( amount >= 0)
				{
					mScrollPos.y = amount;
				}
			}
		}
	}
	
	/// <summary>
	/// Mirrors ScrollUD on the horizontal axis, using widths and mScrollPos.x.
	/// </summary>
	public void ScrollLR( float dir)
	{
		int totalDiv = mItems.Count / _NumRowOrCol;
		if ( mItems.Count % _NumRowOrCol > 0) totalDiv++;
		float totalWidth = totalDiv * _ItemRect.width;
		
		if ( mRect.width >= totalWidth && dir <0)
		{
			return;
		}
		
		if ( _PageFlip)
		{
			int numDivPerPage = Mathf.RoundToInt( mRect.width / _ItemRect.width);
			if ( mRect.width > _ItemRect.width * numDivPerPage)	numDivPerPage++;
			
			float amount = mScrollPos.x - dir * numDivPerPage * _ItemRect.width;
			
			if ( dir < 0) // scrolling left
			{
				if ( amount < totalWidth)
				{
					mScrollPos.x = amount;
				}
			}
			else // scrolling right
			{
				if ( amount >= 0)
				{
					mScrollPos.x = amount;
				}
			}
		}
		// skip whole page scrolling
		else
		{
			float amount = mScrollPos.x - dir * _ItemRect.width;
			
			if ( dir < 0) // scrolling left
			{
				if ( (totalWidth - amount) >= mRect.width)
				{
					mScrollPos.x = amount;
				}
			}
			else // scrolling right
			{
				if ( amount >= 0)
				{
					mScrollPos.x = amount;
				}
			}
		}
	}

	/// <summary>
	/// Writes each item's own position from running row and column counters minus the scroll
	/// offset, restarts the counter at every page boundary, and refreshes each item's rect.
	/// </summary>
	public virtual void ReArrange()
	{
		int row = -1, col = 0;
		
		int curPageNo = GetCurPageNo();
		float left = 0, top = 0;
		int numPerPage = GetNumItemsPerPage();
		
		for ( int i=0; i < mItems.Count; ++i)
		{
			if ( i != 0 && ( i % numPerPage == 0))
			{
				curPageNo += _NumRowOrCol;
				if ( _IsRow)	row = -1;
				else			col = -1;
			} 

			if ( _IsRow)
			{
				if ( col % _NumRowOrCol == 0)
				{
					row++;
					col = curPageNo;
				}
			}
			else
			{
				if ( row % _NumRowOrCol == 0) 
				{
					col++;
					row = curPageNo;
				}
			}
				
			UiItem item = mItems[i];
			left = col * _ItemRect.width - mScrollPos.x;
			top = row * _ItemRect.height - mScrollPos.y;
				
			item.SetPosition( left, top);
			
			if ( _IsRow)
			{
				col++;
			}
			else
			{
				row++;
			}
			
			item.UpdateRect();
		}
	}
	
	/// <summary>
	/// The offset is page times items per line times item size; neither the slider nor pViewChanged
	/// is updated here.
	/// </summary>
	public void GotoPage( int inPageNum)
	{
		if ( _IsRow)
		{
			mScrollPos.x = inPageNum * _NumRowOrCol * _ItemRect.width;
		}
		else
		{
			mScrollPos.y = inPageNum * _NumRowOrCol * _ItemRect.height;
		}
	}
	
	/// <summary>
	/// The scroll buttons and slider follow the menu's disabled state.
	/// </summary>
	public override void SetDisabled(bool t)
	{
		base.SetDisabled( t);
		
		if ( mDnBtn != null)	mDnBtn.SetDisabled( t);
		if ( mUpBtn != null)	mUpBtn.SetDisabled( t);
		if ( mSliderItem != null)	mSliderItem.SetDisabled( t);
	}
	
	public override void ProcessClicked( UiItem item)
	{
		// Clicks are ignored on iPhone while the on-screen keyboard is up.
		if (Application.platform == RuntimePlatform.IPhonePlayer && TouchScreenKeyboard.visible)
			return;
		
		if ( item == mUpBtn)	Scroll( 1f);
		else if ( item == mDnBtn)	Scroll( -1f);
	}
	
	/// <summary>
	/// Slot rect relative to the menu, with the scroll offset already removed. For a column layout,
	/// index 5 with 2 per row and 80x80 items at scroll y 160 gives row 2, col 1, so x 80, y 0.
	/// </summary>
	protected virtual Rect GetItemRect( int idx)
	{
		float px, py;
		int row, col;
	
		if ( _IsRow)
		{
			col = idx / _NumRowOrCol;
			row = idx % _NumRowOrCol;
		}
		else
		{
			row = idx / _NumRowOrCol;
			col = idx % _NumRowOrCol;
		}
		
		px = col * _ItemRect.width - mScrollPos.x;
		py = row * _ItemRect.height - mScrollPos.y;
		return new Rect( px, py, _ItemRect.width, _ItemRect.height);
	}
	
	/// <summary>
	/// Adds mRect and _Pos so the slot is in the same coordinates used for drawing.
	/// </summary>
	public Rect GetMenuItemRect( int idx)
	{
		Rect retRect = GetItemRect( idx);
		retRect.x += mRect.x + _Pos.x;	retRect.y += mRect.y + _Pos.y;
		return retRect;
	}
	
	/// <summary>
	/// Keeps mRect equal to the new menu rect moved by _Pos.
	/// </summary>
	public void SetMenuRect( Rect rect)
	{
		_MenuRect = rect;
		mRect = _MenuRect;
		mRect.x += _Pos.x;	mRect.y += _Pos.y;
	}
	
	/// <summary>
	/// mClickedItem and mMouseOverItem are cleared at the start, so a value left from an earlier
	/// pass is not passed to the parent again.
	/// </summary>
	public virtual void MenuUpdate()
	{
		if ( !IsVisible())	return;
		
		mClickedItem = null;
		mMouseOverItem = null;
		Rect itemrect = new Rect(0,0,0,0);
		
		float oldX, oldY;
		Vector2 oldPos = new Vector2(0,0);
		int clickedIdx = -1;
		int k = -1;
		bool uparrow = false;
		bool dnarrow = false;
		bool hasRenderedOnce = false;
		// Item-sized rect centred on the origin, used as the base for each click area.
		Rect zeroedItemRect = _ItemRect;
		zeroedItemRect.x = -_ItemRect.width * 0.5f;
		zeroedItemRect.y = -_ItemRect.height * 0.5f;
		

		
		foreach ( UiItem item in mItems)
		{
			++k;
			itemrect = GetItemRect( k);
					
			if ( RectCollides( mRect.width, mRect.height, itemrect))
			{
				
				// turn on mesh renderer
				mItems[k].Set3DItemVisibilityRecursive(true, false);
				
				oldPos = item.GetPosition();
				
				oldX = oldPos.x;
				oldY = oldPos.y;
				
				// Slot centre plus the item's own offset plus the menu origin: slot x 0, width 80,
				// offset 0 and mRect.x 100 give 140.
				float px = itemrect.x + itemrect.width * 0.5f + oldPos.x + mRect.x + _Pos.x;
				float py = itemrect.y + itemrect.height * 0.5f + oldPos.y + mRect.y + _Pos.y;
				item.SetPosition((int)px, (int)py);
				
				if (_ClickSkin != null)
				{
					// Subtracting the item's own offset keeps the click area on the slot while the
					// item is moved.
					Rect clickRect = zeroedItemRect;
					clickRect.x -= oldX;
					clickRect.y -= oldY;
					item.SetClickRect( true, clickRect);
				}
				
				item.Update();
				// The stored position goes back to the item's offset inside its slot, so the next
				// pass starts from the same value.
				item.SetPosition( oldX, oldY);
				
				// A click on the row or on one of its children selects the row's index; the
				// clicked item itself goes on to ProcessSelected.
				if ( mClickedItem != null && ( mClickedItem == item || mClickedItem.GetParentItem() == item))
				{
					clickedIdx = k;
				}
				hasRenderedOnce = true;
			}
			else
			{
				// turn off mesh renderer
				mItems[k].Set3DItemVisibilityRecursive(false, false);
				
				// A hidden item after a visible one means more content toward the end; a hidden
				// item before any visible one means more toward the start.
				if (hasRenderedOnce)
				{
					dnarrow = true;
				}
				else
				{
					uparrow = true;
				}
			}
		}
			
		
		
		// When every item fits, the scroll buttons and slider are hidden; otherwise each button is
		// enabled only if there is more content on its side.
		if ( !uparrow && !dnarrow)
		{
			if ( mUpBtn != null)	mUpBtn.SetVisibility( false);
			if ( mDnBtn != null)	mDnBtn.SetVisibility( false);
			if ( mSliderItem != null)	mSliderItem.SetVisibility( false);
		}
		else
		{
			if (mSliderItem != null)	mSliderItem.SetVisibility( true);
			
			if ( mUpBtn != null)
			{
				mUpBtn.SetVisibility( true);
				if ( uparrow)	mUpBtn.Enable();
				else			mUpBtn.Disable();

			}
			if ( mDnBtn != null)
			{
				mDnBtn.SetVisibility( true);
				if ( dnarrow)	mDnBtn.Enable();
				else			mDnBtn.Disable();
			}
		}
		
		if ( mMouseOverItem != null)
		{
			mParentInterface.SetMouseOverItem( mMouseOverItem);
		}
		
		if ( mClickedItem != null)
		{
			mParentInterface.SetClickedItem( mClickedItem);
			if ( clickedIdx >= 0)
			{
				ProcessSelected( mClickedItem, clickedIdx);
			}
		}
	}

	/// <summary>
	/// Removing the selected item clears the selection; if the top index is now past the end, one
	/// step toward the start pulls the view back.
	/// </summary>
	public override bool RemoveItem( UiItem item)
	{
		pViewChanged = true;
		if ( item == mSelectedItem)
		{
			mSelectedItem = null;
		}
		
		bool retVal = base.RemoveItem( item);
		if ( retVal)
		{
			// update page position
			int idx = GetTopItemIdx();
			int nTotal = GetNumItems();
			if ( idx >= nTotal)
			{
				Scroll( 1);	// forcing view position adjustment
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// The button's result is ignored; it is drawn for its look and its tooltip.
	/// </summary>
	private void RenderClickSkin( UiItem item, Rect itemrect)
	{
		if ( _ClickSkin != null)
		{
			GUI.skin = _ClickSkin;
			
			Rect r;
			if ( _ClickSkinRect.width > 0)
			{
				r = new Rect( _ClickSkinRect.x + itemrect.x, _ClickSkinRect.y + itemrect.y, _ClickSkinRect.width, _ClickSkinRect.height);
			}
			else
			{
				r = itemrect;
			}
			r.x += mRect.x + _Pos.x;	r.y += mRect.y + _Pos.y;
			
			// && binds tighter than ||, so any one of three cases greys the button: a disabled
			// interactive item, a disabled interactive menu, or another interface holding
			// exclusive focus.
			if ( item.IsInteractive() && item.IsDisabled() || _Disabled && !_NotInteractive ||
			    UiInterface._GlobalExclusiveInt != null && mParentInterface != UiInterface._GlobalExclusiveInt) // exclusive interface
			{
				GUI.enabled = false;
			}
			if ( GUI.enabled)
			{
				// Items or menus that are not interactive get only the skin's normal background,
				// not a button.
				if ( !item.IsInteractive() || _NotInteractive)
				{
			    	GUI.DrawTexture( r, _ClickSkin.button.normal.background);
					GUI.enabled = true;
					return;
				}
			}
			if ( GUI.Button( r, new GUIContent( "", item.GetToolTipText())))
			{
			}
			GUI.enabled = true;
		}
	}
	
	/// <summary>
	/// Drawing goes through MenuOnGUI; nothing is drawn here.
	/// </summary>
	public override void OnGUI()
	{
	}
	
	public override void Update()
	{
		if ( IsVisible() && pViewChanged)
		{
			LoadItemsInView();
		}
		
		// Flick momentum: the same step is applied every frame until the time runs out.
		if (mTimeInterval > 0)
		{
			Scroll( mScrollSpeed);
            mTimeInterval -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Only _Pos changes; UpdateMatrix is empty in this class.
	/// </summary>
	public override void SetPosition( float px, float py)
	{
		_Pos.x = px; _Pos.y = py;
		UpdateMatrix();
	}
	
	/// <summary>
	/// Draws the background, then each visible item moved into screen space as in MenuUpdate, then
	/// its click skin and one overlay.
	/// </summary>
	public virtual void MenuOnGUI()
	{
		mRendered = true;
		
		if ( mParentInterface == null || !_Visible)
		{
			return;
		}
		GUI.contentColor = Color.white;
		GUI.backgroundColor = Color.white;
		
		if ( _Background != null)
		{
			GUI.skin = null;

			Rect r = mBkRect;
			r.x += _Pos.x;	r.y += _Pos.y;
			GUI.DrawTexture( r, _Background); 
		}
		
		Rect itemrect = new Rect(0,0,0,0);
		
		float oldX, oldY;
		Vector2 oldPos = new Vector2(0,0);

		Rect highlightSelectedRect = new Rect(0,0,0,0);
		int k = -1;
		foreach ( UiItem item in mItems)
		{
			++k;
			itemrect = GetItemRect( k);
					
			if ( RectCollides( mRect.width, mRect.height, itemrect))
			{
				if ( _ClickSkinAsBkg)
				{
					RenderClickSkin( item, itemrect);
				}
				oldPos = item.GetPosition();
				
				oldX = oldPos.x;
				oldY = oldPos.y;
				
				float px = itemrect.x + itemrect.width * 0.5f + oldPos.x + mRect.x + _Pos.x;
				float py = itemrect.y + itemrect.height * 0.5f + oldPos.y + mRect.y + _Pos.y;
				item.SetPosition( (int)px, (int)py);

				item.OnGUI();
				item.SetPosition( oldX, oldY);

				if ( !_ClickSkinAsBkg)
				{
					RenderClickSkin( item, itemrect);
				}
				// The hover highlight takes precedence, so a hovered selected item shows only the
				// highlight.
				if ( _HighlightTexture != null && mMouseOverItem == item && !item.IsDisabled() && !_NotInteractive)
				{
					if ( _HighlightSelectedRect.width > 0)
					{
						highlightSelectedRect = new Rect( _HighlightSelectedRect.x + itemrect.x, _HighlightSelectedRect.y + itemrect.y,
																_HighlightSelectedRect.width, _HighlightSelectedRect.height);
					}
					else
					{
						highlightSelectedRect = itemrect;
					}
					highlightSelectedRect.x += mRect.x + _Pos.x;
					highlightSelectedRect.y += mRect.y + _Pos.y;
					GUI.DrawTexture( highlightSelectedRect, _HighlightTexture);
				}
				else if ( _SelectedTexture != null && mSelectedItem == item)
				{
					if ( _HighlightSelectedRect.width > 0)
					{
						highlightSelectedRect = new Rect( _HighlightSelectedRect.x + itemrect.x, _HighlightSelectedRect.y + itemrect.y,
																_HighlightSelectedRect.width, _HighlightSelectedRect.height);
					}
					else
					{
						highlightSelectedRect = itemrect;
					}
					highlightSelectedRect.x += mRect.x + _Pos.x;
					highlightSelectedRect.y += mRect.y + _Pos.y;
					GUI.DrawTexture( highlightSelectedRect, _SelectedTexture);
				}
			}
		}
	}
	
	/// <summary>
	/// Hook for subclasses; it does nothing here.
	/// </summary>
	public virtual void LoadItem( UiItem item)	{}
	
	/// <summary>
	/// Loads only the items on screen: top index 4 with 12 per page and 10 items loads indices 4 to
	/// 9.
	/// </summary>
	public virtual void LoadItemsInView()
	{
		int viewBegin = GetTopItemIdx();
		int numPerPage = GetNumItemsPerPage();
		int viewEnd = viewBegin + numPerPage - 1;
		if ( viewEnd >= GetNumItems()) viewEnd = GetNumItems()-1;
		
		for ( int i=viewBegin; i <= viewEnd; ++i)
		{
			UiItem item = FindItemAt( i);
			LoadItem( item);
		}
		pViewChanged = false;
	}
	
	public virtual bool IsDragging()
	{
		// A flick still running counts as dragging.
		return mFingerId != -1 || mTimeInterval > 0;
	}
	
	public void DisableSwipe( bool isDisable)
	{
	}
	
	/// <summary>
	/// Only the first finger pressed inside mRect takes the drag, and only while the menu is
	/// active.
	/// </summary>
	public virtual void OnDragStart( Vector2 inVecPosition, int inFingerID)
	{
		if ( IsInterfaceInActive()) return;
		
		if ( mFingerId != -1)	return;
		
		if ( mRect.Contains( inVecPosition))
		{
			mFingerId = inFingerID;
		}
	}
	
	/// <summary>
	/// The pixel change, old minus new, is turned into item units by dividing by the item height,
	/// even for horizontal menus: 40 pixels with 80-pixel items scrolls 0.5.
	/// </summary>
	public virtual void OnDrag( Vector2 inNewPosition, Vector2 inOldPosition, int inFingerID)
	{
		if ( !enabled  || !_Visible || mFingerId != inFingerID) return;
	
		float movedDistanceX = inOldPosition.x - inNewPosition.x;
		float movedDistanceY = inOldPosition.y - inNewPosition.y;
		float moveDir = 0;
		if ( _IsRow)
		{
			moveDir = movedDistanceX;
		}
		else
		{
			moveDir = movedDistanceY;
		}
		if ( moveDir != 0)
		{
			Scroll( moveDir / _ItemRect.height);
		}
		
	}
	
	public virtual void OnDragEnd( Vector2 inVecPosition, int inFingerID)
	{
		if ( mFingerId != -1)
		{
        	// The finger is released after a short delay, so a new drag does not start right after
        	// this one ends.
        	StartCoroutine( ResetDrag());
		}
	}
	
	protected IEnumerator ResetDrag()
	{
		// The finger stays held for 0.2 seconds after release, so a new drag cannot start until
		// then.
		yield return new WaitForSeconds( 0.2f);
		mFingerId = -1;
	}
	
	public virtual void OnFingerDown( int inFingerId, Vector2 inVecPosition)
	{
	}
	
	/// <summary>
	/// Flicks count only if they start inside mRect; diagonal directions count for both axes.
	/// </summary>
	public virtual void OnFlick( int inFingerID, Vector2 inVecPosition, Vector2 inDeltaPos,
               int inDirection, int inMagnitude)
	{
		if ( IsInterfaceInActive()) return;

		if ( !mRect.Contains( inVecPosition))	return;
		
		if ( _IsRow)
		{
			switch ( inDirection)
			{
			case ( int)FlickDirections.eFlickDirectionRight:
			case ( int)FlickDirections.eFlickDirectionUpperRight:
			case ( int)FlickDirections.eFlickDirectionLowerRight:
				mScrollDir = 1;
				break;
			case ( int)FlickDirections.eFlickDirectionLeft:
			case ( int)FlickDirections.eFlickDirectionUpperLeft:
			case ( int)FlickDirections.eFlickDirectionLowerLeft:
				mScrollDir = -1;
				break;
			}
		}
		else
		{
			switch ( inDirection)
			{
			case ( int)FlickDirections.eFlickDirectionUp:
			case ( int)FlickDirections.eFlickDirectionUpperRight:
			case ( int)FlickDirections.eFlickDirectionUpperLeft:
				mScrollDir = 1;
				break;
			case ( int)FlickDirections.eFlickDirectionDown:
			case ( int)FlickDirections.eFlickDirectionLowerRight:
			case ( int)FlickDirections.eFlickDirectionLowerLeft:
				mScrollDir = -1;
				break;
			}
		}
		// Flick strength sets both the per-frame scroll step and how long it lasts. Magnitude 150
		// with _ScrollLimitMag 100 gives 1.5, clamped to _ScrollMax 0.5, so the step is 0.5 * mScrollDir.
		// Magnitude 150 with _TimeLimitMag 500 gives 0.3 seconds, which lies inside [_MinTime,
		// _MaxTime]. mScrollDir keeps its value from the previous flick when the direction matches
		// no case.
		mScrollSpeed = Mathf.Clamp( inMagnitude / _ScrollLimitMag, _ScrollMin, _ScrollMax) * mScrollDir;
		mTimeInterval = Mathf.Clamp( inMagnitude / _TimeLimitMag, _MinTime, _MaxTime);
	}
	
	/// <summary>
	/// The remaining touch handlers have no effect in this class.
	/// </summary>
	public void OnTap( int inFingerId, Vector2 inVecPosition)
	{
		
	}
	
	public virtual	void OnTouch()
	{}

	public void OnFingerUp(int inFingerID, Vector2 inVecPosition)
	{
		
	}
	
	public void OnZoom( bool inZoomIn, float inDist)
	{}
	
	public void OnRotate( bool inRight)
	{}
	
	public void OnGesture( string inGesture)
	{}

	private bool IsPointInRect( Vector2 point, Rect rect)
	{
		// Strict comparisons: a point on an edge is outside.
		if ( point.x > rect.xMin && point.x < rect.xMax && point.y > rect.yMin && point.y < rect.yMax)
		{
			return true;
		}
		return false;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		// Undoes the listener added in Start.
		TouchManager.RemoveListener( this);
	}
	
	protected bool IsInterfaceInActive()
	{
		// mParentInterface must be set, since it is read without a null check.
		if ( !enabled || !mParentInterface.enabled || !mParentInterface._Visible || mParentInterface._Disabled || !_Visible || _NotInteractive || _Disabled
		    || ( UiInterface._GlobalExclusiveInt != null && mParentInterface != UiInterface._GlobalExclusiveInt)		) // exclusive interface
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// Serializable record of a movie's display name, name, icon, level and category URL.
/// </summary>
[System.Serializable]
public class UiMovieData
{
	public string	_MovieDisplayName = string.Empty;
	public string 	_Name = string.Empty;
	public Texture2D	_Icon;
	public int		_Level;
	
	public string	_CategoryUrl = string.Empty;
}
