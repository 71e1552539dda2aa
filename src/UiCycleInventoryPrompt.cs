/*
 * A modal prompt for buying an item with gems. ShowDB (a theme tied to a weapon) and ShowDBItemBuy
 * or ShowDBLesson (any inventory item) fill in the texts, cost, gem total and buttons, remember
 * the calling GameObject and the inventory ID, and make the prompt exclusive behind the mask
 * texture. A later click either closes the prompt, goes to the store or buys the item. Each of
 * these paths releases exclusivity, destroys this object and sends a message to the remembered
 * caller. _MsgObject must therefore be set by a Show method before any click is handled.
 */
using UnityEngine;

public class UiCycleInventoryPrompt : UiInterface
{
	public Texture _MaskTexture = null;

	UiItem mBtnOK = null;
	UiItem mBtnClose = null;
	UiItem mImgTheame = null;
	UiItem mBtnStore = null;
	UiItem mTxtMessage = null;
	UiItem mTxtTheme = null;
	UiItem mTxtCost = null;
	UiItem mBtnBuy = null;
	UiItem mTxtTotalGems = null;
	UiItem mLoadingGears = null;
	UiItem mAniGemCount = null;

	public LocaleString _GoTOStoreMsg;

	StoreItemType mItemType = StoreItemType.ITEM_TYPE_CHAR;
	UiGenericDB mGenericDB;
	bool mRestoringPurchase = false;

	GameObject _MsgObject;
	string mInventoryID;
	
	public override void Initialize()
	{
		base.Initialize();

		mBtnOK = FindItem("BtnOK");
		mBtnClose = FindItem("BkgDBGeneric").FindChildItem("BtnClose");
		mImgTheame = FindItem("ImgTheame");
		mBtnStore = FindItem("BtnStore");
		mTxtMessage = FindItem("TxtMessage");
		mTxtCost = FindItem("TxtCost");
		mTxtTheme = FindItem("TxtTheme");
		mBtnBuy = FindItem("BtnBuy");
		mLoadingGears = FindItem("AniLoading");
		mTxtTotalGems = FindItem("TxtTotal");
		mAniGemCount = FindItem("AniGemCount");

		mAniGemCount.SetVisibility(true);
	}

	public override void Start()
	{
		base.Start();	
	}
	
	/// <summary>
	/// Load callback passed to GetInventoryIcon in ShowDBItemBuy. On COMPLETE the loaded file is
	/// cast to a Texture for the theme image. Errors are only logged, and other events are ignored.
	/// </summary>
	public void IconAssetLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inFile)
	{
		if ( inEvent == RsResourceLoadEvent.COMPLETE )
		{
			Debug.Log("asset loaded is = " + inURL);
			mImgTheame.SetTexture((Texture)inFile);
		}
		else if ( inEvent == RsResourceLoadEvent.ERROR )
		{
			Debug.Log("Failed to load store asset data");
		}
	}

	/// <summary>
	/// msg is a format string. Its {0} receives the matching theme's localized title, or an empty
	/// string when no entry in _TrackPieceData has this _WeaponID.
	/// </summary>
	public void ShowDB(int weaponInventoryID, string msg, bool isStoreOption, GameObject uiInvMenu, StoreItemType itemType)
	{
		mItemType = itemType;

		SetVisibility(true);
		SetExclusive(this, (Texture2D)_MaskTexture);

		_MsgObject = uiInvMenu;

		Texture weaponTheameIcon = CycleGameManager.pInstance.GetWeaponRelatedThemeIcon(weaponInventoryID);
		if ( weaponTheameIcon != null )
			mImgTheame.SetTexture(weaponTheameIcon);

		int trackPieceDataIdx = GetThemeDataIdx(weaponInventoryID);
		// The ID is kept as text because the IAP price lookups and BuyItem take string IDs. It is
		// empty when no theme matches.
		mInventoryID = (trackPieceDataIdx != -1) ? "" + CycleGameManager.pInstance._TrackPieceData[trackPieceDataIdx]._InventoryID : "";

		mTxtTotalGems.SetText("" + IAPManager.pInstance.pGemCount);

		if ( trackPieceDataIdx != -1 )
		{
			float price = IAPManager.pInstance.GetThemePrice(mInventoryID);
			// When the item is not offered for sale, the cost and gem icon are hidden. Otherwise
			// Buy is disabled when the price exceeds the gem count, for example a price of 50 with
			// 30 gems.
			if ( !isStoreOption )
			{
				mTxtCost.SetText("");
				FindItem("IcoGem").SetVisibility(false);
			}
			else
			{
				mTxtCost.SetText("" + price);
				if ( price > IAPManager.pInstance.pGemCount )
					mBtnBuy.SetDisabled(true);
			}
			mTxtTheme.SetText(CycleGameManager.pInstance._TrackPieceData[trackPieceDataIdx]._Title.GetLocalizedString());
			mTxtMessage.SetText(string.Format(msg, CycleGameManager.pInstance._TrackPieceData[trackPieceDataIdx]._Title.GetLocalizedString()));
		}
		else
		{
			mTxtCost.SetText("");
			mTxtTheme.SetText("");
			mTxtMessage.SetText(string.Format(msg, ""));
		}

		mBtnBuy.SetVisibility(isStoreOption);
		mBtnStore.SetVisibility(isStoreOption);
	}

	public void ShowDBLesson(string inventoryID, string msg, GameObject uiInvMenu)
	{
		ShowDBItemBuy(inventoryID, msg, uiInvMenu, StoreItemType.ITEM_TYPE_LESSON);
	}

	/// <summary>
	/// The icon arrives later through IconAssetLoaded. A null msg falls back to the item's
	/// inventory description. If the price exceeds the gem count, the message becomes _GoTOStoreMsg
	/// and Buy is disabled, while both buttons stay visible.
	/// </summary>
	public void ShowDBItemBuy(string inventoryID, string msg, GameObject uiInvMenu, StoreItemType itemType)
	{
		mItemType = itemType;

		SetVisibility(true);
		SetExclusive(this, (Texture2D)_MaskTexture);

		_MsgObject = uiInvMenu;
		mInventoryID = inventoryID;

		mTxtTotalGems.SetText("" + IAPManager.pInstance.pGemCount);

		IAPManager.pInstance.GetInventoryIcon(inventoryID, new RsResourceEventHandler(IconAssetLoaded));

		float price = IAPManager.pInstance.GetItemPrice(inventoryID);
		mTxtCost.SetText(""+price);
		mTxtTheme.SetText(IAPManager.pInstance.GetInventoryName(inventoryID));

		if ( msg == null )
			msg = IAPManager.pInstance.GetInventoryDesc(inventoryID);

		if ( price > IAPManager.pInstance.pGemCount )
		{
			msg = _GoTOStoreMsg.GetLocalizedString();
			mBtnBuy.SetDisabled(true);
		}

		mTxtMessage.SetText(msg);
		mBtnBuy.SetVisibility(true);
		mBtnStore.SetVisibility(true);
	}

	/// <summary>
	/// OK and Close report OnBackFromDialog, and Store reports GoToStore. Both release exclusivity
	/// and destroy this prompt first.
	/// </summary>
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		if ( (item == mBtnOK) || (item == mBtnClose) )
		{
			UiInterface.SetExclusive(null, null);

			SetVisibility(false);
			Destroy(gameObject);

			_MsgObject.SendMessage("OnBackFromDialog", SendMessageOptions.DontRequireReceiver);
		}
		else if ( item == mBtnStore )
		{
			UiInterface.SetExclusive(null, null);
			
			Destroy(gameObject);

			_MsgObject.SendMessage("GoToStore", SendMessageOptions.DontRequireReceiver);
		}
		else if ( item == mBtnBuy )
		{
			BuyItem();
		}
	}

	/// <summary>
	/// The price is checked again against the gem count. If it is too high, nothing happens and the
	/// prompt stays open. Otherwise the purchase is recorded offline, the gems are reduced by the
	/// price truncated to an int, the prompt closes, and MarkItemBought is sent with mItemType.
	/// </summary>
	public void BuyItem()
	{
		float price = IAPManager.pInstance.GetItemPrice(mInventoryID);
		if ( price <= IAPManager.pInstance.pGemCount )
		{
			CommonInventoryDataOffline.AddPurchasedItem(mInventoryID);

			// The bundle checks run after this item has been recorded.
			if ( IAPManager.pInstance.IsAllThemesPurchased())
				CommonInventoryDataOffline.AddPurchasedItem(IAPManager.pInstance._AllThemesID);

			if ( IAPManager.pInstance.IsAllLessonsPurchased())
				CommonInventoryDataOffline.AddPurchasedItem(IAPManager.pInstance._AllLessonsID);

			IAPManager.pInstance.pGemCount -= (int)price;

			UiInterface.SetExclusive(null, null);

			SetVisibility(false);
			Destroy(gameObject);

			_MsgObject.SendMessage("MarkItemBought", mItemType, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Closes the IAP dialog through the manager and takes exclusivity back, so this prompt
	/// receives input again.
	/// </summary>
	void OnIAPNotSupported()
	{
		IAPManager.pInstance.OnIAPDBClose();
		SetExclusive(this, (Texture2D)_MaskTexture);
	}
	
	/// <summary>
	/// Linear search in which the first matching _WeaponID wins. It returns -1 when nothing
	/// matches.
	/// </summary>
	public int GetThemeDataIdx(int weaponInventoryID)
	{
		for (int i=0; i < CycleGameManager.pInstance._TrackPieceData.Length; i++)
		{
			CycleThemeData item = CycleGameManager.pInstance._TrackPieceData[i];
			if ( item._WeaponID == weaponInventoryID )
				return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Creates a generic dialog showing only its third button. The dialog is made exclusive, and
	/// its OK sends onOKMessage back to this object.
	/// </summary>
	void ShowGenericDB(string text, string onOKMessage)
	{
		GameObject dlg = (GameObject)GameObject.Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
		mGenericDB = dlg.GetComponent<UiGenericDB>();
		SetExclusive(mGenericDB, (Texture2D)_MaskTexture);
		mGenericDB.SetButtonVisibility(false, false, true, false);
		mGenericDB._MessageObject = gameObject;
		mGenericDB._OKMessage = onOKMessage;
		mGenericDB.SetText(text, false);
	}
	
	void ShowLoading(bool show)
	{
		SetInteractive(!show);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
