using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// In-App Custom Billing Manager class
/// </summary>
public class IAPManager : MonoBehaviour {

    /// <summary>
    /// Product List Received indicator
    /// </summary>
    public bool pIsProductListReceived;

    /// <summary>
    /// Message to be displayed after successful iap purchase
    /// </summary>
    public LocaleString _PurchaseSuccessMsg;

    /// <summary>
    /// Message to be displayed when restore IAP purchases failed
    /// </summary>
    public LocaleString _RestoreFailedMsg;

    /// <summary>
    /// Message to be displayed when restore IAP purchases success
    /// </summary>
    public LocaleString _RestoreSuccessMsg;

    /// <summary>
    /// Message to be displayed when failed to retrieve IAP products
    /// </summary>
    public LocaleString _ProductDataFailed;

    /// <summary>
    /// Message to be displayed when vendor does not support in-app 
    /// </summary>
    public LocaleString _IABNotSupportedMsg;

    /// <summary>
    /// Restore Purchase Mode
    /// </summary>
    private bool mRestoringPurchase = false;

    /// <summary>
    /// Is Billing Supported
    /// </summary>
    private bool mIsBillingSupported = false;

    /// <summary>
    /// Generic DB
    /// </summary>
    private UiGenericDB mGenericDB;

    /// <summary>
    /// A flag to indicate that the product list has been retrieved
    /// </summary>
    private bool mGetProductList;

    /// <summary>
    /// Dictionary of IAP sets
    /// </summary>
    private Hashtable mIAPList;

    /// <summary>
    /// All themes and all lessons inventory IDs
    /// </summary>
    [NonSerialized]
    public string _AllThemesID = "buyallthemes";
    [NonSerialized]
    public string _AllLessonsID = "buyalltopics";
    
    public string _IconsBundleName = "RS_DATA/StoreIcons.unity3d";

    /// <summary>
    /// IAPE Manager Class instance
    /// </summary>
    private static IAPManager mInstance;

    /// <summary>
    /// Default Gem Count
    /// </summary>
    int mGemCount = 0;



    /// <summary>
    /// Retrieving IAP Restore Purchases flag
    /// </summary>
    public bool pRestoringPurchase
    {
        get
        {
            return mRestoringPurchase;
        }
    }

    /// <summary>
    /// Internet Billing Supported flag
    /// </summary>
    public bool pIsBillingSupported
    {
        get
        {
            return mIsBillingSupported;
        }
    }

    /// <summary>
    /// Generic DB
    /// </summary>
    public UiGenericDB pGenericDB
    {

        get { return mGenericDB; }

    }

    /// <summary>
    /// IAP Product List hashtable
    /// </summary>
    public Hashtable pIAPList
    {
        get
        {
            return mIAPList;
        }
    }

    /// <summary>
    /// IAPE Manager Class instance
    /// </summary>
    public static IAPManager pInstance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Gem Count Property
    /// </summary>
    public int pGemCount
    {
        get
        {
            return mGemCount;
        }
        set
        {
            mGemCount = value;
            PlayerPrefs.SetInt("GEMCOUNT", value);
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        mInstance = this;

#if UNITY_ANDROID
        IABAndroid.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
#endif
    }

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        mIAPList = new Hashtable();

        pGemCount = PlayerPrefs.GetInt("GEMCOUNT", 0);
    }

    /// <summary>
    /// Update 
    /// </summary>
    void Update()
    {
        if (!mGetProductList)
        {
            if (CycleGameManager.pInstance._UiTitle._UseAmazonLinkForMoreGames && AmazonIAPEventListener.pInstance != null)
            {
                mGetProductList = true;
                AmazonIAPEventListener.pInstance.AddToMsglist(gameObject);
                InitializeAmazonIAP();
            }
            else if(IABAndroidEventListener.pInstance != null)
            {
                mGetProductList = true;
                IABAndroidEventListener.pInstance.AddToMsglist(gameObject);
            }
        }
    }

    /// <summary>
    /// Initialize Amazon IAP
    /// </summary>
    public void InitializeAmazonIAP()
    {
        string[] productIDList = new string[CycleGameManager.pInstance._TrackPieceData.Length + CycleGameManager.pInstance._Lessons.Length];
        int productCount = 0;
        for (int i = 1; i < CycleGameManager.pInstance._TrackPieceData.Length; i++)
        {
            productIDList[productCount] = CycleGameManager.pInstance._TrackPieceData[i]._AppStoreID;
            productCount++;
        }

        for (int j = 0; j < CycleGameManager.pInstance._Lessons.Length; j++)
        {
            productIDList[productCount] = CycleGameManager.pInstance._Lessons[j]._AppStoreID;
            productCount++;
        }
        productIDList[productCount] = CycleGameManager.pInstance._UnlockAllThemes._AppStoreID;

        // fetch the product list from the store
        AmazonIAP.initiateItemDataRequest(productIDList);
    }

    /// <summary>
    /// OnIsBillingSupported event from IAB Android
    /// </summary>
    /// <param name="isSupported">Is Supported flag</param>
    private void OnIsBillingSupported(bool isSupported)
    {
        mIsBillingSupported = isSupported;
        if (mIsBillingSupported)
        {
            // restore IAP purchases after knowing that the billing is supported
            RestorePurchases();
        }
    }

    /// <summary>
    /// Check if game is in pause state
    /// </summary>
    /// <param name="isPaused">Game is in pause</param>
    public void OnApplicationPause(bool isPaused)
    {
        if (isPaused == false)
        {
            if (mIsBillingSupported)
            {
                // restore IAP purchases if game was in pause state and billing is supported
                RestorePurchases();
            }
            else
            {
                IABAndroid.startCheckBillingAvailableRequest();
            }
        }
    }

    /// <summary>
    /// Get Price of item from the slide store content data list
    /// </summary>
    /// <param name="invID">product inventory ID</param>
    /// <returns>Price of the product</returns>
    public float GetContentPrice(string invID)
    {
        float price = 0;
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; i++)
        {
            if (PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId == invID)
            {
                price = PSSlideStoreData.pSlideStoreSettings.contentDataList[i].price;
            }
        }

        return price;
    }

    public float GetThemePrice(string invID)
    {
        float price = 0;
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; i++)
        {
            if (PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId == invID)
            {
                price = PSSlideStoreData.pSlideStoreSettings.themeDataList[i].price;
            }
        }

        return price;
    }

    public float GetItemPrice(string invID)
    {
        float price = -1;
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; i++)
        {
            if (PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId == invID)
            {
                price = PSSlideStoreData.pSlideStoreSettings.themeDataList[i].price;
            }
        }

        if (price == -1)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId == invID)
                {
                    price = PSSlideStoreData.pSlideStoreSettings.contentDataList[i].price;
                    break;
                }
            }
        }

        if (price == -1)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.riderDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId == invID)
                {
                    price = PSSlideStoreData.pSlideStoreSettings.riderDataList[i].price;
                    break;
                }
            }
        }

        if (price == -1)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.characterDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId == invID)
                {
                    price = PSSlideStoreData.pSlideStoreSettings.characterDataList[i].price;
                    break;
                }
            }
        }

        if (price == -1)
            price = 0;

        return price;
    }

    public Texture GetInventoryIcon(string invID, RsResourceEventHandler inCallback)
    {
        Texture iconTexture = null;

        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; i++)
        {
            if (PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId == invID)
            {
                iconTexture = (Texture)RsResourceManager.LoadAssetFromBundle
                    (_IconsBundleName, PSSlideStoreData.pSlideStoreSettings.themeDataList[i].iconName, inCallback, typeof(Texture));
                break;
            }
        }

        if (iconTexture == null)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId == invID)
                {
                    iconTexture = (Texture)RsResourceManager.LoadAssetFromBundle
                        (_IconsBundleName, PSSlideStoreData.pSlideStoreSettings.contentDataList[i].iconName, inCallback, typeof(Texture));
                    break;
                }
            }
        }

        if (iconTexture == null)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.riderDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId == invID)
                {
                    iconTexture = (Texture)RsResourceManager.LoadAssetFromBundle
                        (_IconsBundleName, PSSlideStoreData.pSlideStoreSettings.riderDataList[i].iconName, inCallback, typeof(Texture));
                    break;
                }
            }
        }

        if (iconTexture == null)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.characterDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId == invID)
                {
                    iconTexture = (Texture)RsResourceManager.LoadAssetFromBundle
                        (_IconsBundleName, PSSlideStoreData.pSlideStoreSettings.characterDataList[i].iconName, inCallback, typeof(Texture));
                    break;
                }
            }
        }
        return iconTexture;
    }

    public string GetInventoryName(string invID)
    {
        string name = string.Empty;
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; i++)
        {
            if (PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId == invID)
            {
                name = PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemName;
                break;
            }
        }
        if (name == string.Empty)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId == invID)
                {
                    name = PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemName;
                    break;
                }
            }
        }
        if (name == string.Empty)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.riderDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId == invID)
                {
                    name = PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemName;
                    break;
                }
            }
        }
        if (name == string.Empty)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.characterDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId == invID)
                {
                    name = PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemName;
                    break;
                }
            }
        }
        return name;
    }

    public string GetInventoryDesc(string invID)
    {
        string desc = string.Empty;
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; i++)
        {
            if (PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId == invID)
            {
                desc = PSSlideStoreData.pSlideStoreSettings.themeDataList[i].description;
                break;
            }
        }
        if (desc == string.Empty)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId == invID)
                {
                    desc = PSSlideStoreData.pSlideStoreSettings.contentDataList[i].description;
                    break;
                }
            }
        }
        if (desc == string.Empty)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.riderDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId == invID)
                {
                    desc = PSSlideStoreData.pSlideStoreSettings.riderDataList[i].description;
                    break;
                }
            }
        }
        if (desc == string.Empty)
        {
            for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.characterDataList.Length; i++)
            {
                if (PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId == invID)
                {
                    desc = PSSlideStoreData.pSlideStoreSettings.characterDataList[i].description;
                    break;
                }
            }
        }

        return desc;
    }

	public string GetInventoryPrefabName(string invID)
	{
		string prefabName = string.Empty;
		for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.riderDataList.Length; i++)
		{
			if (PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId == invID)
			{
                prefabName = PSSlideStoreData.pSlideStoreSettings.riderDataList[i].prefabName;
				break;
			}
		}
		if (prefabName == string.Empty)
		{
			for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.characterDataList.Length; i++)
			{
				if (PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId == invID)
				{
                    prefabName = PSSlideStoreData.pSlideStoreSettings.characterDataList[i].prefabName;
					break;
				}
			}
		}
		return prefabName;
	}

    public void GetProductPriceList()
    {
        string[] productIDList = new string[CycleGameManager.pInstance._TrackPieceData.Length + CycleGameManager.pInstance._Lessons.Length];
        int productCount = 0;
        for (int i = 1; i < CycleGameManager.pInstance._TrackPieceData.Length; i++)
        {
            productIDList[productCount] = CycleGameManager.pInstance._TrackPieceData[i]._AppStoreID;
            productCount++;
        }

        for (int j = 0; j < CycleGameManager.pInstance._Lessons.Length; j++)
        {
            productIDList[productCount] = CycleGameManager.pInstance._Lessons[j]._AppStoreID;
            productCount++;
        }
        productIDList[productCount] = CycleGameManager.pInstance._UnlockAllThemes._AppStoreID;
    }

    /// <summary>
    /// Restore In-App Billing Purchases
    /// </summary>
    public void RestorePurchases()
    {
        if (bool.Parse(PlayerPrefs.GetString(RESTORED_PURCHASES,bool.FalseString)) == false &&
            !Application.isEditor && Application.internetReachability != NetworkReachability.NotReachable && mRestoringPurchase == false)
        {
            mRestoringPurchase = true;

            // restore IAP purchases
            if (CycleGameManager.pInstance._UiTitle._UseAmazonLinkForMoreGames)
            {
                pInstance.InitializeAmazonIAP();
            }
            else
            {   
                IABAndroid.restoreTransactions();
            }
        }
    }

    /// <summary>
    /// Get Inventory ID by product identifier
    /// </summary>
    /// <param name="productIdentifier">Product Identifier</param>
    /// <returns>Inventory ID String</returns>
    public string GetInventoryID(string productIdentifier)
    {
        if (productIdentifier == CycleGameManager.pInstance._UnlockAllThemes._AppStoreID)
        {
            return CycleGameManager.pInstance._UnlockAllThemes._InventoryID;
        }

        for (int i = 1; i < CycleGameManager.pInstance._TrackPieceData.Length; i++)
        {
            if (productIdentifier == CycleGameManager.pInstance._TrackPieceData[i]._AppStoreID)
            {
                return CycleGameManager.pInstance._TrackPieceData[i]._InventoryID.ToString();
            }
        }

        for (int i = 0; i < CycleGameManager.pInstance._Lessons.Length; i++)
        {
            if (productIdentifier == CycleGameManager.pInstance._Lessons[i]._AppStoreID)
            {
                return CycleGameManager.pInstance._Lessons[i]._InventoryID;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Check if all content purchased
    /// </summary>
    /// <returns>True if all content are purchased , False if not</returns>
    public bool IsAllLessonsPurchased()
    {
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; i++)
        {
            string inventoryID = PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId;
            if(inventoryID == _AllLessonsID)
            {
                if(CommonInventoryDataOffline.pInstance.IsItemPurchased(inventoryID))
                    return true;
            }
            else
            {
                if(!CommonInventoryDataOffline.pInstance.IsItemPurchased(inventoryID))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Check if other all theme purchased
    /// </summary>
    /// <returns>True if all themes are purchased , False if not</returns>
    public bool IsAllThemesPurchased()
    {
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; i++)
        {
            string inventoryID = PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId;
            if(inventoryID == _AllThemesID)
            {
                if(CommonInventoryDataOffline.pInstance.IsItemPurchased(inventoryID))
                    return true;
            }
            else
            {
                if(!CommonInventoryDataOffline.pInstance.IsItemPurchased(inventoryID))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Callback IAB Product List Request failed event
    /// </summary>
    /// <param name="error"></param>
    void OnProductListRequestFailed(string error)
    {
        UtDebug.Log("-----------------OnProductListRequestFailed -------------");
    }

    /// <summary>
    /// Callback IAB Purchase Success event
    /// </summary>
    /// <param name="productID">Product ID</param>
    public void OnPurchaseSuccessful(string productID)
    {
        Debug.Log("IAP Manager :  purchase successful");
        string iap = productID;
        string inventoryID = GetInventoryID(iap);
        if(inventoryID != string.Empty)
        {
            // add IAP to purchased item list
            CommonInventoryDataOffline.AddPurchasedItem(inventoryID);
        }
        if(IsAllThemesPurchased())
        {
            CommonInventoryDataOffline.AddPurchasedItem(_AllThemesID);
        }
        if(IsAllLessonsPurchased())
        {
            CommonInventoryDataOffline.AddPurchasedItem(_AllLessonsID);
        }
    }


    /// <summary>
    /// Call Back Amazon SDK Available event
    /// </summary>
    /// <param name="isTestMode">Test mode flag</param>
    private void OnAmazonSdkAvailable(bool isTestMode)
    {
        UtDebug.Log("IAP Manager :  AMAZON SDK available.  TestMode = " + isTestMode);
        mIsBillingSupported = true;
    }

    /// <summary>
    /// Call Back Amazon IAP purchase updates request success event
    /// </summary>
    /// <param name="receipts">Receipts list</param>
    public void OnPurchaseUpdatesRequestSuccessful(List<AmazonReceipt> receipts)
    {
        PlayerPrefs.SetString(RESTORED_PURCHASES, bool.TrueString);
        UtDebug.Log("IAP Manager :  AMAZON purchase updates successful. count = " + receipts.Count);
        foreach(AmazonReceipt receipt in receipts)
        {
            Debug.Log("OnPurchaseUpdatesRequestSuccessful : receipt sku = " + receipt.sku);
            string inventoryID = GetInventoryID(receipt.sku);
            if(inventoryID != string.Empty)
            {
                // add IAP to purchased item list
                CommonInventoryDataOffline.AddPurchasedItem(inventoryID);
            }
            if(IsAllThemesPurchased())
            {
                CommonInventoryDataOffline.AddPurchasedItem(CycleGameManager.pInstance._UnlockAllThemes._InventoryID);
            }
            if(IsAllLessonsPurchased())
            {
                CommonInventoryDataOffline.AddPurchasedItem(CycleGameManager.pInstance._Lessons[0]._InventoryID);
            }
        }
    }

    /// <summary>
    /// Callback IAP purchase updates request failed event
    /// </summary>
    public void OnPurchaseUpdatesRequestFailed()
    {
        UtDebug.Log("----------------- OnPurchaseUpdatesRequestFailed -------------");
    }

    /// <summary>
    /// Call Back Amazon IAP purchase success event
    /// </summary>
    /// <param name="receipt">receipts</param>
    public void OnAmazonPurchaseSuccessful(AmazonReceipt receipt)
    {
        UtDebug.Log("IAP Manager :  AMAZON purchase successful... receipt = " + receipt.sku);
        string inventoryID = GetInventoryID(receipt.sku);
        if(inventoryID != string.Empty)
        {
            // add IAP to purchased item list
            CommonInventoryDataOffline.AddPurchasedItem(inventoryID);
        }
        if(IsAllThemesPurchased())
        {
            CommonInventoryDataOffline.AddPurchasedItem(CycleGameManager.pInstance._UnlockAllThemes._InventoryID);
        }
        if(IsAllLessonsPurchased())
        {
            CommonInventoryDataOffline.AddPurchasedItem(CycleGameManager.pInstance._Lessons[0]._InventoryID);

        }
    }

    /// <summary>
    /// Call Back Amazon IAP purchase failed event
    /// </summary>
    public void OnAmazonPurchaseFailed()
    {
        UtDebug.Log("----------------- OnAmazonPurchaseFailed -------------");
    }

    /// <summary>
    /// Callback IAB Restore transaction success event
    /// </summary>
    private void OnRestoreTransactionsSuccess()
    {
        PlayerPrefs.SetString(RESTORED_PURCHASES, bool.TrueString);
        mRestoringPurchase = false;
    }

    /// <summary>
    /// Callback IAB Restore transaction failed event
    /// </summary>
    /// <param name="error">error text</param>
    private void OnRestoreTransactionsFailed(string error)
    {
        mRestoringPurchase = false;
    }
    public void ShowIAPPurchaseGenericDB(string text, string onOKMessage, GameObject callbackObject)
    {
        if (mGenericDB == null)
        {
            GameObject goDlg = (GameObject)Instantiate(
                    (GameObject)RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
            mGenericDB = goDlg.GetComponent<UiGenericDB>();
            UiInterface.SetExclusive(mGenericDB, CycleGameManager.pInstance._MaskTexture);
            mGenericDB.SetButtonVisibility(false, false, true, false);
            mGenericDB._MessageObject = callbackObject != null ? callbackObject : gameObject;
            mGenericDB._OKMessage = onOKMessage;
            mGenericDB.SetText(text,false);

        }
    }

    public void ShowIAPPurchaseGenericDB(string text, string onOKMessage, string onCloseMessage, GameObject callbackObject)
    {
        if (mGenericDB == null)
        {
            GameObject goDlg = (GameObject)Instantiate(
                    (GameObject)RsResourceManager.LoadAssetFromResources("PfUiGenericDB"));
            mGenericDB = goDlg.GetComponent<UiGenericDB>();
            UiInterface.SetExclusive(mGenericDB, CycleGameManager.pInstance._MaskTexture);
            mGenericDB.SetButtonVisibility(false, false, true, true);
            mGenericDB._MessageObject = callbackObject != null ? callbackObject : gameObject;
            mGenericDB._OKMessage = onOKMessage;
            mGenericDB._CloseMessage = onCloseMessage;
            mGenericDB.SetText(text, false);
        }
    }

    /// <summary>
    /// Callback IAP Generic DB Close event
    /// </summary>
    public void OnIAPDBClose()
    {
        if (mGenericDB != null)
        {
            Destroy(mGenericDB.gameObject);
        }

        mGenericDB = null;

        UiInterface.SetExclusive(null, null);
    }

    void OnDestroy()
    {
        if(CycleGameManager.pInstance._UiTitle._UseAmazonLinkForMoreGames)
        {
            AmazonIAPEventListener.pInstance.RemoveFromMsglist(gameObject);
        }
        else
        {
            IABAndroidEventListener.pInstance.RemoveFromMsglist(gameObject);
        }
    }

    public const string RESTORED_PURCHASES = "RESTORED_PURCHASES";
}
