/*
 * Runs an in-game store screen with five tabs: gems are bought with real money through Amazon or
 * Google billing, and characters, rides, themes and content are unlocked by spending gems. Start
 * pulls the catalogue from the slide-store settings and keeps only priced items in mTabsList. It
 * then registers with the billing listeners and loads the icon bundle. The first Update marks
 * owned items, orders the tab buttons and opens a default tab. Opening a tab rebuilds the menu
 * from a template item. The rows, mTabsList, mItemTextures and mAddedItems all share the same tab
 * and item indices, so any reordering must keep them in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System;

public class UiIAP : UiInterface
{
	private enum IAP
	{
		NOADS = 0,
		BUYTIER1,
		BUYTIER2,
		BUYTIER3,
		BUYTIER4,
		BUYTIER5,
		BUYTIER6
	};
	
	/// <summary>
	/// Each value doubles as an index into mTabsList, mItemTextures and mOrderedTabs. NONE (5) is
	/// outside those arrays and only means that no tab has been opened yet.
	/// </summary>
	private enum Tabs
    {
        GEMS = 0,
        CHARACTERS,
        RIDES,
		THEMES,
		CONTENT,
		NONE
    };
	
    /// <summary>
    /// Starts as NONE so the first Select*Tab call always rebuilds the item list.
    /// </summary>
    private Tabs mSelectedTab = Tabs.NONE;

	/// <summary>
	/// Catalogue per tab, indexed by Tabs value. Typed arrays such as CharacterData[] are stored
	/// here through array covariance, so any element written back must keep that runtime type.
	/// </summary>
	private SlideStoreData[][] mTabsList = new SlideStoreData[5][];
	/// <summary>
	/// Tab shown at display position 0, worked out in GetItemsLockInfo from the category order.
	/// </summary>
	private Tabs mFirstTab = Tabs.NONE;
	/// <summary>
	/// Icon per item, parallel to mTabsList. Each entry holds the _LoadingGears placeholder until
	/// the icon bundle finishes loading.
	/// </summary>
	private Texture[][] mItemTextures = new Texture[5][];

    public GameObject _MessageObject;
	public GoldItem[] _GoldItems;
	public StoreItem _UnlockAllChapters;
	public LocaleString _FreeCoins = new LocaleString("Free Coins");
	private LocaleString _RemoveAds = new LocaleString("No Ads");
	public LocaleString _TxtActivate = new LocaleString("Activate");
	public LocaleString _TxtActive = new LocaleString("Active");
	public LocaleString _TxtUnlock = new LocaleString("Unlock");
	public LocaleString _TxtConnectionError = new LocaleString("Couldn't connect to server");
	
	/// <summary>
	/// Store product IDs in _GemsDataList order, used as keys into mIAPList when prices arrive.
	/// </summary>
	private string[] mIAPStrings;
	public bool pIsProductRequestDone = false;
	public string _Currency = "$";
	public LocaleString _TxtGems = new LocaleString("Gems");
	public LocaleString _TxtConfirmUnlock = new LocaleString("Are you sure you want to unlock {0}");
	public LocaleString _TxtMsgUnlocked = new LocaleString("Congratulation! You have unlocked {0}");
	public LocaleString _TxtMsgNeedGems = new LocaleString("You dont have enough gems to unlock {0}. Buy Gems from Gems store!");
	public LocaleString _TxtPurchased = new LocaleString("Purchased");
	public int _DefaultGoldItem = 3;
	
	public LocaleString _ConnectingMsg = new LocaleString("Connecting to server...");
	public string _IconsBundleName = "RS_DATA/StoreIcons.unity3d";
	
    /// <summary>
    /// Static map of product ID to localized price string, shared by every store instance and
    /// created once in Start.
    /// </summary>
    public static Hashtable mIAPList = null;
	public static bool pIsProductListReceived = false;
	
	private UiItem mBtnClose;
	private UiItem mTxtHeader;
	private UiItem mTxtItemCost;
	private UiItem mTxtDescription;
	
	private UiToggleButton mTabGems;
	private UiToggleButton mTabCharacters;
	private UiToggleButton mTabRides;
	private UiToggleButton mTabThemes;
	private UiToggleButton mTabContent;
	private UiToggleButton[] mOrderedTabs;
	
	private UiItem mTxtGemCounter;
	private UiItem mAniPreviewIcon;
	private UiItem mBtnBuy;
	private UiItem mLoadingGears;
	private UiItem mBtnMoreGames;
	private UiItem mAniCurrency;
	
	/// <summary>
	/// Rows built for the open tab, where row i shows mTabsList[tab][i]. The array is replaced
	/// every time a tab is rebuilt.
	/// </summary>
	private UiItem[] mAddedItems;
	/// <summary>
	/// mGemsPrice holds prices reported by the store and stays empty until they arrive.
	/// mGemsDefaultPrice holds the configured price, shown as the fallback.
	/// </summary>
	private string[] mGemsPrice;
	private string[] mGemsDefaultPrice;
	
	private UiItem mTemplate;
	private UiItem mPrevSelected = null;
	private UiIAPMenu mIAPMenu;
	/// <summary>
	/// Gate that runs the one-time setup in Update on the first frame only.
	/// </summary>
	private bool mDefaultTabSelected = false;
	
	private static UiIAP mInstance = null;
	private bool mBuyTapVOPlayed = false;
	public AudioClip _BuyTapVO;	
	
	public CategoryOrder[] _CategoryOrderList;
	public GemsData[] _GemsDataList;
	public CharacterData[] _CharacterDataList;
	public RiderData[] _RiderDataList;
	public ThemeData[] _ThemeDataList;
	public ContentData[] _ContentDataList;
	
	/// <summary>
	/// Display order: mTabsOrder[position] is the Tabs value drawn at that position.
	/// </summary>
	private Tabs[] mTabsOrder;
	public Texture _LoadingGears;
	
	public static UiIAP pInstance
	{
		get
		{
			return mInstance;
		}
	}
	
	public override void Initialize()
	{
		base.Initialize();
		
		mBtnClose = FindItem("BtnClose");
		mTxtHeader = FindItem("TxtItemName");
		
		mTxtItemCost = FindItem("TxtItemCost");
		mTxtDescription = FindItem("TxtItemDescription");
		
		mTabGems = (UiToggleButton)FindItem("BtnTabGems");
		mTabCharacters = (UiToggleButton)FindItem("BtnTabCharacters");
		mTabRides = (UiToggleButton)FindItem("BtnTabRides");
		mTabThemes = (UiToggleButton)FindItem("BtnTabThemes");
		mTabContent = (UiToggleButton)FindItem("BtnTabContent");
		
		mTxtGemCounter = FindItem("TxtGemConter");
		mAniPreviewIcon = FindItem("AniItemPic");
		mTemplate = FindItem("TemplateItem");
		mBtnMoreGames = FindItem("BtnMoreGames");
		mBtnBuy = FindItem("BtnBuy");
		mLoadingGears = FindItem("AniLoading");
		mAniCurrency = FindItem("AniCurrency");
		
		// Array order must match the Tabs values, because tabs are looked up by (int)Tabs.
		mOrderedTabs = new UiToggleButton[5] {mTabGems, mTabCharacters, mTabRides, mTabThemes, mTabContent};
		
		mIAPMenu = GetComponent<UiIAPMenu>();
		
		// Gem balance is read from PlayerPrefs each time the screen initializes, defaulting to 0.
		IAPManager.pInstance.pGemCount = PlayerPrefs.GetInt("GEMCOUNT", 0);
	}
	
	public override void  Awake()
	{
		base.Awake();
		// A static handle to the most recently awakened store.
		mInstance = this;
	}
	
	public void OnEnable()
	{
		UpdateGemCounter();
	}
	
	/// <summary>
	/// GetStoreDataList must fill mTabsList here, before the first Update, which sorts and displays
	/// it.
	/// </summary>
	public override void  Start()
	{
		base.Start();
		GetStoreDataList();
		
		if (mIAPList == null)
		{
			mIAPList = new Hashtable();
		}
		
		// Registering with both listeners lets purchase results reach this object. Closing the
		// store removes it from both lists.
		AmazonIAPEventListener.pInstance.AddToMsglist(gameObject);
		IABAndroidEventListener.pInstance.AddToMsglist(gameObject);
		pIsProductRequestDone = true;
		
		if ((IAPManager.pInstance != null) && IAPManager.pInstance.pIsBillingSupported)
		{
            // Purchases are restored only while the RESTORED_PURCHASES flag is missing or false.
            // The gears block input until a restore callback hides them.
            if (!bool.Parse(PlayerPrefs.GetString("RESTORED_PURCHASES", bool.FalseString)))
			{
				ShowLoadingGears(true);
				IAPManager.pInstance.RestorePurchases();
			}
            else
			{
				pIsProductRequestDone = true;
			}
		}
		else
			IAPManager.pInstance.ShowIAPPurchaseGenericDB(IAPManager.pInstance._IABNotSupportedMsg.GetLocalizedString(), "OnIABNotSupported", gameObject);
		
		// StoreAssetLoaded is called back on completion and swaps the placeholder icons for the
		// real ones.
		RsResourceManager.Load(_IconsBundleName, new RsResourceEventHandler(StoreAssetLoaded));
		UpdateGemCounter();
		ClearDescription();
	}
	
	/// <summary>
	/// Dialog callback used when billing is unsupported. It closes the dialog and releases the
	/// exclusive UI lock.
	/// </summary>
	void OnIABNotSupported()
	{
		IAPManager.pInstance.OnIAPDBClose();
		UiInterface.SetExclusive(null, null);
	}
	
	public override void  Update()
	{
		base.Update();
		
		// The programmatic click below runs while mDefaultTabSelected is still false, so opening
		// the default tab does not count as the first tap and does not play the voice-over.
		if (!mDefaultTabSelected)
		{
			GetItemsLockInfo();
			SetTabsPosition();
			
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				// Online, the tab at display position 0 opens. Offline, rides open, since gem
				// prices cannot be fetched.
				ProcessClicked(mOrderedTabs[(int)mFirstTab]);
				ProcessHoverExit(mOrderedTabs[(int)mFirstTab]);
			}
			else
			{
				//rides is default tab for offline
				ProcessClicked(mOrderedTabs[(int)Tabs.RIDES]);
				ProcessHoverExit(mOrderedTabs[(int)Tabs.RIDES]);
			}
			
			mDefaultTabSelected = true;			
            mBuyTapVOPlayed = bool.Parse(PlayerPrefs.GetString("BUY_TAP_VO", "false"));
		}
	}
	
	/// <summary>
	/// Builds mTabsOrder from each category's 1-based position, refreshes the owned flags and finds
	/// the first tab. For example, if _CategoryOrderList[2].position is 1, order is 0,
	/// mTabsOrder[0] becomes RIDES and mFirstTab is RIDES. Positions must be distinct values from 1
	/// to 5, or an index goes out of range or a slot keeps its default of GEMS.
	/// </summary>
	public void GetItemsLockInfo()
	{
		mTabsOrder = new Tabs[mTabsList.Length];
		
		for (int i = 0;i < mTabsList.Length;i++)
	   	{
			int order = this._CategoryOrderList[i].position - 1; //we are adding gems tab in front of the list, so decrement the position by 1
			mTabsOrder[order] = (Tabs)i;
			
			for (int j = 0;j < mTabsList[order].Length;j++)
			{
				// An item counts as owned if it is either in the purchased list or held in the
				// inventory.
				mTabsList[order][j].itemUnlocked = CommonInventoryDataOffline.pInstance.IsItemPurchased(mTabsList[order][j].itemId.ToString());
				/* if player has itembank item, unlock this item */
				if (CommonInventoryDataOffline.pInstance.FindItem(mTabsList[order][j].itemId) != null)
					mTabsList[order][j].itemUnlocked = true;
			}
			//gems are anyway on top. order locked items only for rest 4 tabs
			if (order != 0)
				SortItemsInTab(order, false);
			
			if (order == 0)
				mFirstTab = (Tabs)i;
	   	}
		SetTabTextures();
	}
	
	/// <summary>
	/// Icon bundle load callback. Only COMPLETE does anything, and an ERROR leaves the placeholder
	/// textures in place.
	/// </summary>
	public void StoreAssetLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
        	SetTabTextures();
        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
        }
    }
    
    /// <summary>
    /// Fills mIAPStrings for RestoreGemItemPrice. If the native product list has not come back yet,
    /// the gears stay up and the prices are applied later.
    /// </summary>
    public void GetProductPriceList()
    {
    	mIAPStrings = new string[_GemsDataList.Length];
    	
		for (int i = 0; i < _GemsDataList.Length; i++)
	   	{
	   		mIAPStrings[i] = _GemsDataList[i].productID;
	   	}
	   	
	   	if (!UiIAP.pIsProductListReceived) // wait for product list to be received by native side
			ShowLoadingGears(true);
		else
	{
			RestoreGemItemPrice();
			pIsProductRequestDone = true;
		}
    }
	
	/// <summary>
	/// Copies the category arrays from the slide-store settings and drops every item whose price is
	/// 0, so free items never appear in the store. The gem list is used as is.
	/// </summary>
	public void GetStoreDataList()
	{
		_CategoryOrderList = PSSlideStoreData.pSlideStoreSettings.categoryOrderList;
		_GemsDataList = PSSlideStoreData.pSlideStoreSettings.gemsDataList;
		_CharacterDataList = PSSlideStoreData.pSlideStoreSettings.characterDataList;
		_RiderDataList = PSSlideStoreData.pSlideStoreSettings.riderDataList;
		_ThemeDataList = PSSlideStoreData.pSlideStoreSettings.themeDataList;
		_ContentDataList = PSSlideStoreData.pSlideStoreSettings.contentDataList;
		
		mTabsList[0] = PSSlideStoreData.pSlideStoreSettings.gemsDataList;
		
		// Each category uses two passes: first count the priced items, then copy them. For
		// example, prices [0, 50, 100] give a two-item array holding the 50 and 100 entries in
		// their original order.
		int counter = 0;
		for (int i = 0; i < _CharacterDataList.Length; i++)
	   	{
	   		if(_CharacterDataList[i].price != 0)
	   			counter++;
	   	}
	   	CharacterData[] filteredCharacter = new CharacterData[counter];
	   	
	   	counter = 0;
	   	for (int i = 0; i < _CharacterDataList.Length; i++)
	   	{
	   		if(_CharacterDataList[i].price != 0)
	   		{
	   			filteredCharacter[counter] = _CharacterDataList[i];
	   			counter++;
	   		}
	   	}
		mTabsList[1] = filteredCharacter;
		
		
		counter = 0;
		for (int i = 0; i < _RiderDataList.Length; i++)
	   	{
	   		if(_RiderDataList[i].price != 0)
	   			counter++;
	   	}
	   	RiderData[] filteredRider = new RiderData[counter];
	   	
	   	counter = 0;
	   	for (int i = 0; i < _RiderDataList.Length; i++)
	   	{
	   		if(_RiderDataList[i].price != 0)
	   		{
	   			filteredRider[counter] = _RiderDataList[i];
	   			counter++;
	   		}
	   	}
		mTabsList[2] = filteredRider;
		
		
		counter = 0;
		for (int i = 0; i < _ThemeDataList.Length; i++)
	   	{
	   		if(_ThemeDataList[i].price != 0)
	   			counter++;
	   	}
	   	ThemeData[] filteredTheme = new ThemeData[counter];
	   	
	   	counter = 0;
	   	for (int i = 0; i < _ThemeDataList.Length; i++)
	   	{
	   		if(_ThemeDataList[i].price != 0)
	   		{
	   			filteredTheme[counter] = _ThemeDataList[i];
	   			counter++;
	   		}
	   	}
		mTabsList[3] = filteredTheme;
		
		
		counter = 0;
		for (int i = 0; i < _ContentDataList.Length; i++)
	   	{
	   		if(_ContentDataList[i].price != 0)
	   			counter++;
	   	}
	   	ContentData[] filteredContent = new ContentData[counter];
	   	
	   	counter = 0;
	   	for (int i = 0; i < _ContentDataList.Length; i++)
	   	{
	   		if(_ContentDataList[i].price != 0)
	   		{
	   			filteredContent[counter] = _ContentDataList[i];
	   			counter++;
	   		}
	   	}
		mTabsList[4] = filteredContent;
		
		// Store prices start empty. The default is the configured price turned into text.
		mGemsPrice = new string[_GemsDataList.Length];
		mGemsDefaultPrice = new string[_GemsDataList.Length];
		
	 	for (int i = 0; i < mGemsPrice.Length; i++)
	   	{
	   		mGemsPrice[i] = string.Empty;
	   		mGemsDefaultPrice[i] = string.Empty + _GemsDataList[i].price;
	   	}

	   	// This assumes _CategoryOrderList has an entry for each of the five tab arrays.
	   	for (int i = 0; i < _CategoryOrderList.Length; i++)
	   	{
	   		mItemTextures[i] = new Texture[mTabsList[i].Length];
	   		for (int j = 0; j < mTabsList[i].Length; j++)
	   	{
	   			mItemTextures[i][j] = _LoadingGears;
	   		}
	   	}
	}
	
	/// <summary>
	/// Loads every icon from the bundle using the path "bundle/iconName". For the open tab it also
	/// updates the row icons and the preview, which shows the selected item, or item 0 when the
	/// menu reports no selection (-1). mAddedItems must already belong to mSelectedTab.
	/// </summary>
	public void SetTabTextures()
	{
		for (int i = 0; i < mTabsList.Length; i++)
		{
			for (int j = 0; j < mTabsList[i].Length; j++)
			{
                mItemTextures[i][j] = (Texture)RsResourceManager.LoadAssetFromBundle(_IconsBundleName + "/" + mTabsList[i][j].iconName);
				// With mSelectedTab at NONE (5), this never matches, so no rows are touched before
				// a tab opens.
				if (i == (int)mSelectedTab)
				{
	   				mAddedItems[j].FindChildItem("AniIcon").SetTexture(mItemTextures[i][j]);
	   				
	   				int index = mIAPMenu.GetSelectedItemIndex();
	   				if (j == index)
	   					mAniPreviewIcon.SetTexture(mItemTextures[i][j]);
	   				else if (index == -1)
	   					mAniPreviewIcon.SetTexture(mItemTextures[i][0]);
	   			}
	   		}
		}
  	}
	
	/// <summary>
	/// Takes the x of the first two buttons in enum order as the start and the spacing, then lays
	/// the buttons out in mTabsOrder. For example, x values of 100 and 180 put the tabs at 100,
	/// 180, 260, 340 and 420. It reads the current positions, so it is only safe to run once.
	/// </summary>
	public void SetTabsPosition()
	{
		float curX = mOrderedTabs[0].GetPosition().x;
		float difX = mOrderedTabs[1].GetPosition().x - mOrderedTabs[0].GetPosition().x;
		for (int i = 0; i < mOrderedTabs.Length; i++)
		{
			UiToggleButton tab = mOrderedTabs[(int)mTabsOrder[i]];
			tab.SetPosition(curX, tab.GetPosition().y);
			curX += difX;
		}
	}
	
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		
		// Closing undoes the listener registration from Start, tells _MessageObject, and destroys
		// the whole store object.
		if (item == mBtnClose)
		{
			CycleGameManager.pInstance._IsStoreVisible = false;
			IABAndroidEventListener.pInstance.RemoveFromMsglist(gameObject);
			AmazonIAPEventListener.pInstance.RemoveFromMsglist(gameObject);
			
			if (_MessageObject != null)
				_MessageObject.SendMessage("OnIAPClosed", null, SendMessageOptions.DontRequireReceiver);
            
            UnityEngine.Object.Destroy(gameObject);
		}
		else if (item == mTabRides)
		{
			SelectRidesTab();
		}
		else if (item == mTabGems)
		{
			SelectGemsTab();
		}
		else if (item == mTabCharacters)
		{
			SelectCharactersTab();
		}
		else if (item == mTabThemes)
		{
			SelectThemesTab();
		}
		else if (item == mTabContent)
		{
			SelectContentTab();
		}
		else if (item == mBtnBuy)
		{
			// Gems cost real money. Every other tab spends gems behind a confirmation dialog.
			if (mSelectedTab == Tabs.GEMS)
				BuyProduct();
			else
		   	{
		   		PromptUnlock();
			}
		}
        else if (item == mBtnMoreGames)
        {
		}

		//play the voice over the first time anything is tapped
		if (mDefaultTabSelected && !mBuyTapVOPlayed)
		{
			// The flag is saved, so the voice-over plays once across sessions, on the first tap of
			// any control, including close.
			PlayerPrefs.SetString("BUY_TAP_VO", "true");
			mBuyTapVOPlayed = true;
			SnChannel.Play(_BuyTapVO,"VO_Pool",true);
		}
		
	}

	/// <summary>
	/// The list is rebuilt only when the tab actually changes, but the highlight is always
	/// refreshed.
	/// </summary>
	void SelectGemsTab()
	{
		if (mSelectedTab != Tabs.GEMS)
		{
			mSelectedTab = Tabs.GEMS;
			AddGemsItems();
		}
		
		HighlightTab();
	}
	
	void SelectCharactersTab()
	{
		if (mSelectedTab != Tabs.CHARACTERS)
		{
			mSelectedTab = Tabs.CHARACTERS;
			AddCharacterItems();
		}
		
		HighlightTab();
	}
	
	void SelectRidesTab()
	{
		if (mSelectedTab != Tabs.RIDES)
		{
			mSelectedTab = Tabs.RIDES;
			AddRideItems();
		}
		
		HighlightTab();
	}
	
	void SelectThemesTab()
	{
		if (mSelectedTab != Tabs.THEMES)
		{
			mSelectedTab = Tabs.THEMES;
			AddThemeItems();
		}
		
		HighlightTab();
	}
	
	void SelectContentTab()
	{
		if (mSelectedTab != Tabs.CONTENT)
		{
			mSelectedTab = Tabs.CONTENT;
			AddContentItems();
		}
		
		HighlightTab();
	}
	
	/// <summary>
	/// SetStateUp(true) raises a button, so only the selected tab appears pressed.
	/// </summary>
	void HighlightTab()
	{
		mTabGems.SetStateUp(mSelectedTab != Tabs.GEMS);
		mTabCharacters.SetStateUp(mSelectedTab != Tabs.CHARACTERS);
		mTabRides.SetStateUp(mSelectedTab != Tabs.RIDES);
		mTabThemes.SetStateUp(mSelectedTab != Tabs.THEMES);
		mTabContent.SetStateUp(mSelectedTab != Tabs.CONTENT);
	}
	
	/// <summary>
	/// Moves unlocked items behind locked ones in mTabsList[index]. With forceAll set, or when the
	/// menu has no selection (-1), the whole tab is reordered. Otherwise only the selected item
	/// moves to the end.
	/// </summary>
	void SortItemsInTab(int index, bool forceAll)
	{
		int count = mTabsList[index].Length;
		int selectedItemIndex = mIAPMenu.GetSelectedItemIndex();
			
		// Locked items fill from the front in their original order, and unlocked items fill from
		// the back, which reverses them. For example, [A(unlocked), B, C(unlocked), D] becomes [B,
		// D, C, A].
		if(forceAll || selectedItemIndex == -1)
		{
			//sort all items in the tab. this happens at initialization or when purchase all is made
			int curPos = 0;
			int lastPos = count - 1;
			SlideStoreData[] sortedArray = new SlideStoreData[count];
			for (int i = 0; i < count; i++)
			{
				if (mTabsList[index][i].itemUnlocked)
				{
					sortedArray[lastPos] = mTabsList[index][i];
					lastPos--;
				}
				else
				{
					sortedArray[curPos] = mTabsList[index][i];
					curPos++;
				}
			}
			// If every item is unlocked, curPos stays 0 and the original order is kept rather than
			// the reversed copy.
			if (curPos > 0)
			{
				for (int i = 0; i < count; i++)
				{
					mTabsList[index][i] = sortedArray[i];
				}
			}
		}
		else
		{
			//sort only the selected item, move it to the end
			bool sorted = false;
			// Items after the selection shift left by one and the selection goes last. If it was
			// already last, the loop does not run and nothing changes.
			SlideStoreData tempObject = mTabsList[index][selectedItemIndex];
			for (int i = selectedItemIndex; i < count - 1; i++)
			{
				mTabsList[index][i] = mTabsList[index][i + 1];
				sorted = true;
			}
			if (sorted)
				mTabsList[index][count - 1] = tempObject;
		}
	}
	
	/// <summary>
	/// Rebuilds the menu with one row per gem pack, then selects row 0 through ProcessSelected. The
	/// same steps appear in every Add*Items method.
	/// </summary>
	void AddGemsItems()
	{
		mIAPMenu.ClearItems();
		ClearDescription();
		int count = mTabsList[0].Length;
		mAddedItems = new UiItem[count];
		
		for (int i = 0; i < count; i++)
		{
			UiItem item = DuplicateItem(mTemplate);
			mAddedItems[i] = item;
			
			item.SetVisibility(true);
			item.FindChildItem("AniIcon").SetTexture(mItemTextures[0][i]);
			item.FindChildItem("TxtHeader").SetText(mTabsList[0][i].itemName);
			item.FindChildItem("AniIconGems").SetVisibility(false);
			
			// The store price from the billing service wins. Until it arrives, the configured
			// price is shown, prefixed with _Currency.
			if (mGemsPrice[i] != string.Empty)
				item.FindChildItem("TxtCost").SetText(_Currency + " " + mGemsPrice[i]);
			else
				item.FindChildItem("TxtCost").SetText(_Currency + " " + mGemsDefaultPrice[i]);
			
			mIAPMenu.AddItem(item);
		}
		
		// An empty tab has no rows, so nothing is selected and the details stay as they were.
		if (count > 0)
			mIAPMenu.ProcessSelected(mAddedItems[0].FindChildItem("BtnFrame"), -1);
	}
	
	/// <summary>
	/// Gem-priced rows: the cost shows the gem price, and owned items are relabelled through
	/// LockUnlockSymbols.
	/// </summary>
	void AddCharacterItems()
	{
		mIAPMenu.ClearItems();
		ClearDescription();
		int count = mTabsList[1].Length;
		mAddedItems = new UiItem[count];
		
		for (int i = 0; i < count; i++)
		{
			UiItem item = DuplicateItem(mTemplate);
			mAddedItems[i] = item;
			
			item.SetVisibility(true);
			item.SetName("Character" + i);
			item.FindChildItem("AniIcon").SetTexture(mItemTextures[1][i]);
			item.FindChildItem("TxtHeader").SetText(mTabsList[1][i].itemName);
			item.FindChildItem("TxtCost").SetText(mTabsList[1][i].price + string.Empty);
			
			/* mark items locked/unlocked */
			if(!mTabsList[1][i].itemUnlocked)
				LockUnlockSymbols(item, true);
			else
				LockUnlockSymbols(item, false);
			
			mIAPMenu.AddItem(item);
		}
		
		if (count > 0)
			mIAPMenu.ProcessSelected(mAddedItems[0].FindChildItem("BtnFrame"), -1);
	}
	
	/// <summary>
	/// Only unlocked items change: the gem icon is hidden and the cost becomes the localized
	/// "Purchased" text. Locked rows keep the template's look.
	/// </summary>
	void LockUnlockSymbols(UiItem item, bool islocked)
	{
		if(islocked)
			return;
		
		item.FindChildItem("AniIconGems").SetVisibility(false);
		string purchasedText = StringTable.GetStringData(_TxtPurchased._ID, _TxtPurchased._Text);
		item.FindChildItem("TxtCost").SetText(purchasedText);
	}
	
	void AddRideItems()
	{
		mIAPMenu.ClearItems();
		ClearDescription();
		int count = mTabsList[2].Length;
		mAddedItems = new UiItem[count];
		
		for (int i = 0; i < count; i++)
		{
			UiItem item = DuplicateItem(mTemplate);
			mAddedItems[i] = item;
			
			item.SetVisibility(true);
			item.SetName("Rider_" + i);
			item.FindChildItem("AniIcon").SetTexture(mItemTextures[2][i]);
			item.FindChildItem("TxtHeader").SetText(mTabsList[2][i].itemName);
			item.FindChildItem("TxtCost").SetText(mTabsList[2][i].price + string.Empty);
			
			/* mark items locked/unlocked */
			if (!mTabsList[2][i].itemUnlocked)
				LockUnlockSymbols(item, true);
			else
				LockUnlockSymbols(item, false);
			
			mIAPMenu.AddItem(item);
		}
		
		if (count > 0)
			mIAPMenu.ProcessSelected(mAddedItems[0].FindChildItem("BtnFrame"), -1);
	}
	
	void AddThemeItems()
	{
		mIAPMenu.ClearItems();
		ClearDescription();
		int count = mTabsList[3].Length;
		mAddedItems = new UiItem[count];
		
		for (int i = 0; i < count; i++)
		{
			UiItem item = DuplicateItem(mTemplate);
			mAddedItems[i] = item;
			
			item.SetVisibility(true);
			item.FindChildItem("AniIcon").SetTexture(mItemTextures[3][i]);
			item.FindChildItem("TxtHeader").SetText(mTabsList[3][i].itemName);
			item.FindChildItem("TxtCost").SetText(mTabsList[3][i].price + string.Empty);
			
			/* mark items locked/unlocked */
			if(!mTabsList[3][i].itemUnlocked)
				LockUnlockSymbols(item, true);
			else
				LockUnlockSymbols(item, false);
			
			mIAPMenu.AddItem(item);
		}
		
		if (count > 0)
			mIAPMenu.ProcessSelected(mAddedItems[0].FindChildItem("BtnFrame"), -1);
	}
	
	void AddContentItems()
	{
		mIAPMenu.ClearItems();
		ClearDescription();
		int count = mTabsList[4].Length;
		mAddedItems = new UiItem[count];
		
		for (int i = 0; i < count; i++)
		{
			UiItem item = DuplicateItem(mTemplate);
			mAddedItems[i] = item;
			
			item.SetVisibility(true);
			item.FindChildItem("AniIcon").SetTexture(mItemTextures[4][i]);
			item.FindChildItem("TxtHeader").SetText(mTabsList[4][i].itemName);
			item.FindChildItem("TxtCost").SetText(mTabsList[4][i].price + string.Empty);
			
			/* mark items locked/unlocked */
			if(!mTabsList[4][i].itemUnlocked)
				LockUnlockSymbols(item, true);
			else
				LockUnlockSymbols(item, false);
			
			mIAPMenu.AddItem(item);
		}
		
		if (count > 0)
			mIAPMenu.ProcessSelected(mAddedItems[0].FindChildItem("BtnFrame"), -1);
	}
	
	/// <summary>
	/// Highlights the menu's current row and fills the detail panel for the open tab. It assumes
	/// the selected index is valid for mTabsList[mSelectedTab].
	/// </summary>
	public void SelectItem()
	{
   		int selected = mIAPMenu.GetSelectedItemIndex();
   		UiItem selectedItem = mIAPMenu.GetSelectedItem();
   		
   		//visually highlight selected item
   		HighlightItem(selectedItem);
   		
		//set description
		if (mSelectedTab == Tabs.GEMS)
		{
			DisplayGemDetails(selected);
	   	}
		else if (mSelectedTab == Tabs.CHARACTERS)
		{
	    	DisplayCharacterDetails(selected);
	   	}
	   	else if (mSelectedTab == Tabs.RIDES)
		{
	    	DisplayRideDetails(selected);
	   	}
	   	else if (mSelectedTab == Tabs.THEMES)
		{
	    	DisplayThemeDetails(selected);
	   	}
	   	else if (mSelectedTab == Tabs.CONTENT)
		{
	    	DisplayContentDetails(selected);
	   	}
		
		//lock unlock buy button if selected item is already unlocked
		if (mSelectedTab != Tabs.GEMS)
		{
			// This runs after the Display*Details call, which has already shown the buy button, so
			// it gets the final say and hides the button for owned items.
			if (mTabsList[(int)mSelectedTab][selected].itemUnlocked)
				mBtnBuy.SetVisibility(false);
			else
				mBtnBuy.SetVisibility(true);
		}
   	}
	
	/// <summary>
	/// Raises the previously pressed frame, presses the new one and remembers it. Selecting the
	/// same row twice just keeps it pressed.
	/// </summary>
	private void HighlightItem(UiItem selectedItem)
	{
	    UiToggleButton btnFrame = null;

	    if ((mPrevSelected != null) && (selectedItem != mPrevSelected))
	    {
	        btnFrame = (UiToggleButton)mPrevSelected.FindChildItem("BtnFrame");
	        btnFrame.SetStateUp(true);
	    }

	    btnFrame = (UiToggleButton)selectedItem.FindChildItem("BtnFrame");
	    btnFrame.SetStateUp(false);

	    mPrevSelected = selectedItem;
	}
	
	/// <summary>
	/// In the editor, the description and store price are always shown. On a device, the
	/// description is blanked and the buy button hidden until the product request is done. When
	/// offline, the connection error and the configured price are shown instead.
	/// </summary>
	private void DisplayGemDetails(int selected)
	{
   		mAniCurrency.SetVisibility(false);
        string desc = mTabsList[0][selected].description;
        string price = mGemsPrice[selected];
		mBtnBuy.SetVisibility(true);

		
		if (!Application.isEditor)
		{
			/* while billing is not initialized */
			if (!pIsProductRequestDone)
			{
				desc = string.Empty;
				mBtnBuy.SetVisibility(false);
			}
			/* while there is no network connection, iap prices wont be available from native side. so no need to show buy button. */
			else if (Application.internetReachability == NetworkReachability.NotReachable)
	        {
				desc = _TxtConnectionError.GetLocalizedString();
        		price = mGemsDefaultPrice[selected];
				mBtnBuy.SetVisibility(false);
	        }
		}
		
        // The currency prefix is added only when there is a price, so an empty price stays blank.
        if (price != string.Empty)
        	price = CycleGameManager.pInstance._Currency + " " + price;

        DisplayDetails(mTabsList[0][selected].itemName, desc, mItemTextures[0][selected], price);
	}
	
	/// <summary>
	/// The price shown here is in gems, so the currency animation is made visible next to it.
	/// </summary>
	private void DisplayCharacterDetails (int selected)
	{
   		mAniCurrency.SetVisibility(true);
   		DisplayDetails(mTabsList[1][selected].itemName, mTabsList[1][selected].description, mItemTextures[1][selected], mTabsList[1][selected].price + string.Empty);
   		mBtnBuy.SetVisibility(true);
	}
	
	private void DisplayRideDetails (int selected)
	{
   		mAniCurrency.SetVisibility(true);
   		DisplayDetails(mTabsList[2][selected].itemName, mTabsList[2][selected].description, mItemTextures[2][selected], mTabsList[2][selected].price + string.Empty);
   		mBtnBuy.SetVisibility(true);
	}
	
	private void DisplayThemeDetails (int selected)
	{
   		mAniCurrency.SetVisibility(true);
   		DisplayDetails(mTabsList[3][selected].itemName, mTabsList[3][selected].description, mItemTextures[3][selected], mTabsList[3][selected].price + string.Empty);
   		mBtnBuy.SetVisibility(true);
	}
	
	private void DisplayContentDetails (int selected)
	{
   		mAniCurrency.SetVisibility(true);
   		DisplayDetails(mTabsList[4][selected].itemName, mTabsList[4][selected].description, mItemTextures[4][selected], mTabsList[4][selected].price + string.Empty);
   		mBtnBuy.SetVisibility(true);
	}
	
	private bool AllChaptersUnlocked()
	{
		return true;
	}
	
	/// <summary>
	/// Hides buy and shows the connection error when the store price is empty or the device is
	/// offline. In the editor, the check is run against the price "10".
	/// </summary>
	private void DisplayCoinDetails(int selected)
	{
		string desc = string.Empty;
		string itemName = mTabsList[0][selected].itemName;
		string price = mGemsPrice[selected];
		
		if (Application.isEditor) //test for editor
			price = "10";
			
		if (price == string.Empty || Application.internetReachability == NetworkReachability.NotReachable)
		{
			mBtnBuy.SetVisibility(false);
			desc = _TxtConnectionError.GetLocalizedString();
		}
		else
		{
			mBtnBuy.SetVisibility(true);
			desc = mTabsList[0][selected].description;
		}
		
		DisplayDetails(itemName, desc, mItemTextures[0][selected], CycleGameManager.pInstance._Currency + " " + mGemsPrice[selected]);
	}
	
	private void DisplayDetails(string header, string description, Texture t, string itemCost)
	{
		// A '|' in the catalogue text becomes a line break, so "Fast|Strong" shows on two lines.
		description = string.Empty + description.Replace("|","\r\n");
		mTxtHeader.SetText(header);
		mTxtDescription.SetText(description);
		mAniPreviewIcon.SetTexture(t);
		mTxtItemCost.SetText(itemCost);
	}
	
	public void SetActiveBeaverItem()
	{
	}
	
	public void SetActiveEnemyItem()
	{
	}
	
	/// <summary>
	/// Buys the selected gem pack. In the editor, the gems are credited immediately. On a device,
	/// the request goes to the billing service, and the result arrives through one of the purchase
	/// handlers below.
	/// </summary>
	public void BuyProduct()
	{
		int selected = mIAPMenu.GetSelectedItemIndex();
		
		if (Application.isEditor)
		{
			IAPManager.pInstance.pGemCount += _GemsDataList[selected].quantity;
			UpdateGemCounter();
		}
		else
		{
			// The _UseAmazonLinkForMoreGames flag chooses Amazon IAP over Google IAB.
			if (CycleGameManager.pInstance._UiTitle._UseAmazonLinkForMoreGames)
				AmazonIAP.initiatePurchaseRequest(_GemsDataList[selected].productID);
			else
				IABAndroid.purchaseProduct (_GemsDataList[selected].productID);
			
			//also disable all ui while showing loading gears, to avoid steroids
			mBtnBuy.SetDisabled(true);
			// Buy stays disabled and input stays blocked until a success, failure or cancel
			// handler calls ShowLoadingGears(false).
			ShowLoadingGears(true);
		}
	}
	
	/// <summary>
	/// While the gears are visible, both this interface and the item menu ignore input.
	/// </summary>
	public void ShowLoadingGears(bool visible)
	{
		mLoadingGears.SetVisibility(visible);
		SetInteractive(!visible);
		mIAPMenu.SetInteractive(!visible);
	}

    // ask for confirmation, before unlocking any item
    public void PromptUnlock()
    {
        int itemCost = 0;
        int selected = mIAPMenu.GetSelectedItemIndex();
        string itemName = string.Empty;
        
        // The price is cast to int, so any fraction is dropped before it is compared with the gem
        // balance.
        itemCost = (int)mTabsList[(int)mSelectedTab][selected].price;
        itemName = mTabsList[(int)mSelectedTab][selected].itemName;
       
        // The dialog gets its callbacks as method name strings, so renaming those methods also
        // means changing these strings.
        if (itemCost > IAPManager.pInstance.pGemCount)  // gems are not enough
        {
            string msg = StringTable.GetStringData(_TxtMsgNeedGems._ID, _TxtMsgNeedGems._Text);
            msg = string.Format(msg, itemName);
            IAPManager.pInstance.ShowIAPPurchaseGenericDB(msg, "purchaseGemsCallback", "closeButtonCallback", gameObject);
        }
        else
        {
            string msg = StringTable.GetStringData(_TxtConfirmUnlock._ID, _TxtConfirmUnlock._Text);
            msg = string.Format(msg, itemName);

            // The item name is written when the confirmation is shown, before the user answers.
            if (mSelectedTab == Tabs.CONTENT)
                PlayerPrefs.SetString("LAST_PURCHASED_CONTENT", itemName);
            else if (mSelectedTab == Tabs.THEMES)
                PlayerPrefs.SetString("LAST_PURCHASED_THEME", itemName);

            IAPManager.pInstance.ShowIAPPurchaseGenericDB(msg, "unlockItemCallback", "closeButtonCallback", gameObject);
        }
    }

    /// <summary>
    /// Closes the dialog without changing anything.
    /// </summary>
    private void closeButtonCallback()
    {
        IAPManager.pInstance.OnIAPDBClose();
        UiInterface.SetExclusive(null, null);
    }

    /// <summary>
    /// Closes the dialog and moves the player to the gems tab to buy more.
    /// </summary>
    private void purchaseGemsCallback()
    {
        IAPManager.pInstance.OnIAPDBClose();
        UiInterface.SetExclusive(null, null);
        SelectGemsTab();
    }

    /// <summary>
    /// Runs after the player confirms. It relies on the menu selection being unchanged since
    /// PromptUnlock, deducts the cost, which PromptUnlock already checked against the balance, and
    /// marks the item as owned.
    /// </summary>
    private void unlockItemCallback()
    {
        IAPManager.pInstance.OnIAPDBClose();
        UiInterface.SetExclusive(null, null);

        int itemCost = 0;
        int selected = mIAPMenu.GetSelectedItemIndex();
        itemCost = (int)mTabsList[(int)mSelectedTab][selected].price;

        IAPManager.pInstance.pGemCount -= itemCost;
        UpdateGemCounter();
        
        /* mark item as unlocked */
        mTabsList[(int)mSelectedTab][selected].itemUnlocked = true;
        string itemID = mTabsList[(int)mSelectedTab][selected].itemId.ToString();
        
        //update local purchased item list
        CommonInventoryDataOffline.AddPurchasedItem(itemID);
        
        // Characters and rides are simply redrawn. Themes and content first apply the bundle logic
        // and reorder their arrays.
        switch (mSelectedTab)
        {
            case Tabs.CHARACTERS:
                AddCharacterItems();
                break;
            case Tabs.RIDES:
                AddRideItems();
                break;
            case Tabs.THEMES:
                PurchaseThemeSuccess(itemID);
                break;
            case Tabs.CONTENT:
                PurchaseLessonSuccess(itemID);
                break;
        }

        /* redraw item for new LOCK status */
        SetTabTextures();

        // Themes and content are redrawn only after SetTabTextures has reloaded the icons in their
        // new sorted order.
        switch (mSelectedTab)
        {
            case Tabs.THEMES: AddThemeItems();
            break;
            case Tabs.CONTENT: AddContentItems();
            break;
        }
    }
	 
	/// <summary>
	/// Buying the all-lessons bundle marks every content item as owned and reorders the whole tab.
	/// Buying a single item moves it last, and if IAPManager then reports every lesson owned, the
	/// bundle is recorded and marked unlocked too.
	/// </summary>
	private void PurchaseLessonSuccess(string invID)
	{
		if (invID == IAPManager.pInstance._AllLessonsID)
		{
			for (int i = 0;i < mTabsList[4].Length;i++)
			{
				CommonInventoryDataOffline.AddPurchasedItem(mTabsList[4][i].itemId.ToString());
				mTabsList[4][i].itemUnlocked = true;
			}
			//move all existing packs to end of list
			SortItemsInTab((int)mSelectedTab, true);
		}
		else
		{
			// The menu selection still points at the item just bought, so this moves that item to
			// the end.
			SortItemsInTab((int)mSelectedTab, false);
			if (IAPManager.pInstance.IsAllLessonsPurchased())
			{	
				CommonInventoryDataOffline.AddPurchasedItem(IAPManager.pInstance._AllLessonsID);
				for (int i = 0; i < mTabsList[4].Length; i++)
				{
					if (mTabsList[4][i].itemId.ToString() == IAPManager.pInstance._AllLessonsID)
					{
						mTabsList[4][i].itemUnlocked = true;
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Mirrors PurchaseLessonSuccess for the themes tab, using the all-themes bundle ID.
	/// </summary>
	private void PurchaseThemeSuccess(string invID)
	{
		if (invID == IAPManager.pInstance._AllThemesID)
		{
			for (int i = 0;i < mTabsList[3].Length;i++)
			{
				CommonInventoryDataOffline.AddPurchasedItem(mTabsList[3][i].itemId.ToString());
				mTabsList[3][i].itemUnlocked = true;
			}
			//move all existing packs to end of list
			SortItemsInTab((int)mSelectedTab, true);
		}
		else
		{
			SortItemsInTab((int)mSelectedTab, false);
			if (IAPManager.pInstance.IsAllThemesPurchased())
			{
				CommonInventoryDataOffline.AddPurchasedItem(IAPManager.pInstance._AllThemesID);		
				for (int i = 0; i < mTabsList[3].Length; i++)
				{
					if (mTabsList[3][i].itemId.ToString() == IAPManager.pInstance._AllThemesID)
					{
						mTabsList[3][i].itemUnlocked = true;
						break;
					}
				}
			}
		}
	}
	
	void UnlockCancelled()
	{
	}
	
	void ShowBuyMoreCoinsUI()
	{
		SelectGemsTab();
	}
	
	
	void DestroyGenericMessage()
	{
	}
	
	/// <summary>
	/// Credits the quantity of the gem pack whose product ID matches. The buy button and gears are
	/// restored only on a match. The analytics event is logged either way.
	/// </summary>
	public void OnPurchaseSuccessful(string productIdentifier)
	{
		Debug.Log("UIIAP purchase successful");
		for (int i = 0; i < _GemsDataList.Length; i++)
	   	{
			if (productIdentifier.Equals(_GemsDataList[i].productID))
			{
				IAPManager.pInstance.pGemCount += _GemsDataList[i].quantity;
				UpdateGemCounter();
				mBtnBuy.SetDisabled(false);
				ShowLoadingGears(false);
			}
	   	}
		
		AnalyticAgent.LogEvent("BuyIAP", "id:" + productIdentifier);
	}
	
	/// <summary>
	/// Failure and cancel only unblock the UI. The gem balance is left as it was.
	/// </summary>
	public void OnPurchaseFailed(string error)
	{
		mBtnBuy.SetDisabled(false);
		ShowLoadingGears(false);
	}
	
	public void OnPurchaseCancelled(string error)
	{
		mBtnBuy.SetDisabled(false);
		ShowLoadingGears(false);
	}
	
	//--------------------------------------------
	//for amazon only
	//--------------------------------------------
    public void OnPurchaseUpdatesRequestSuccessful(List<AmazonReceipt> receipts)
    {
		// Each restored receipt's SKU is mapped to an inventory ID. SKUs that map to an empty
		// string are skipped.
		foreach(AmazonReceipt receipt in receipts)
		{
			Debug.Log("OnPurchaseUpdatesRequestSuccessful : receipt sku = " + receipt.sku);
			string inventoryID = IAPManager.pInstance.GetInventoryID(receipt.sku);
			
			if (inventoryID != string.Empty)
				CommonInventoryDataOffline.AddPurchasedItem(inventoryID);
		}
	    ShowLoadingGears(false);
    }

    public void OnPurchaseUpdatesRequestFailed()
    {
		ShowLoadingGears(false);
    }
	
    /// <summary>
    /// Gem SKUs credit their quantity. Any other non-empty SKU is recorded directly as a purchased
    /// inventory item.
    /// </summary>
    public void OnAmazonPurchaseSuccessful(AmazonReceipt receipt)
	{
		Debug.Log("UiIAP :  AMAZON purchase successful... receipt = " + receipt.sku);
		string sku = receipt.sku;
		
		ShowLoadingGears(false);
		
		bool isGemProduct = false;
		
		//Special checking for gems product
		for (int i = 0; i < _GemsDataList.Length; i++)
	   	{
			if (sku == _GemsDataList[i].productID)
			{
				isGemProduct = true;
				IAPManager.pInstance.pGemCount += _GemsDataList[i].quantity;
				UpdateGemCounter();
			}
	   	}
	    mBtnBuy.SetDisabled(false);
	    
	    if (sku != string.Empty && !isGemProduct)
			CommonInventoryDataOffline.AddPurchasedItem(sku);
	}

    public void OnAmazonPurchaseFailed()
	{
		mBtnBuy.SetDisabled(false);
		ShowLoadingGears(false);
	}
	
    /// <summary>
    /// Copies the prices for known product IDs out of mIAPList. IDs missing from the map keep their
    /// earlier value. mIAPStrings must already be filled by GetProductPriceList.
    /// </summary>
    public void RestoreGemItemPrice()
	{
		for (int i = 0; i < mIAPStrings.Length; i++)
   		{
			if (mIAPList.Contains(mIAPStrings[i]))
			{
				mGemsPrice[i] = (string)mIAPList[mIAPStrings[i]];
			}
  	 	}
		UpdateGemItemPrice();
    }
    
    /// <summary>
    /// Only redraws when the gems tab is open. It assumes mAddedItems holds one row for each gem
    /// pack.
    /// </summary>
    public void UpdateGemItemPrice()
    {
   		if (mSelectedTab == Tabs.GEMS)
   		{
			int selected = mIAPMenu.GetSelectedItemIndex();
   
   			for (int i = 0; i < mGemsPrice.Length; i++)
   			{
   				mAddedItems[i].FindChildItem("TxtCost").SetText(CycleGameManager.pInstance._Currency + " " + mGemsPrice[i]);
   			}
   			mTxtItemCost.SetText(CycleGameManager.pInstance._Currency + " " + mGemsPrice[selected]);
   			
   			DisplayGemDetails(selected);
   		}
    }
    
    public void OnProductListRequestFailed(string error)
    {
        // Marking the request as done makes DisplayGemDetails take the offline or error path
        // instead of showing a blank panel.
        pIsProductRequestDone = true; // proceed to show no network message *dirty*
        ShowLoadingGears(false);

        // Gem purchases are impossible without a product list, so a visible gems tab is swapped
        // for rides.
        if (mSelectedTab == Tabs.GEMS)
        {
            ProcessClicked(mOrderedTabs[(int)Tabs.RIDES]);
            ProcessHoverExit(mOrderedTabs[(int)Tabs.RIDES]);
        }
    }
    
    public void ClearDescription()
    {
    }

	/// <summary>
	/// Shows the gem balance held by IAPManager.
	/// </summary>
	public void UpdateGemCounter()
	{
		mTxtGemCounter.SetText(IAPManager.pInstance.pGemCount.ToString());
	}
	
	/// <summary>
	/// Disables a row's frame, icon and coin text children.
	/// </summary>
	private void DisableItem(UiItem item)
	{
	    item.FindChildItem("BtnFrame").Disable();
	    item.FindChildItem("AniIcon").Disable();
	    item.FindChildItem("TxtCoins").Disable();
	}
}
