/*
 * Fills and drives the weapon scroll menu of the cycle inventory. Initialize requests the store's
 * item list, and OnStoreLoaded starts a resource load for each store item. Each finished load
 * reaches OnItemLoaded, which appends an entry built from the inventory's template and records its
 * inventory ID at the same index. Clicking a weapon equips it on the game's CycleController when
 * it is owned; otherwise it opens a prompt whose message depends on whether the related theme is
 * owned. SetVisibility(true) re-checks every entry's lock and buy markers against offline
 * inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UiCycleInventoryMenu : UiScrollMenu
{
    /// <summary>
    /// Every FindItemIndex ownership check uses this category, copied into mCategoryID during
    /// Initialize.
    /// </summary>
    public int _DefaultCategoryID;
    public Texture _LockedIcon;
    public int _EquipIconOffX = 25;
    public int _EquipIconOffY = 25;
    /// <summary>
    /// Position of the lock icon that AddLock creates.
    /// </summary>
    public int _LockIconOffX;
    public int _LockIconOffY;

    public AudioClip _NonMembLockedVO;
    public LocaleString _GoToStoreMsg;
    private int mCategoryID = -1;
    private UiToggleButton mPrevSelected;
    private UiCycleInventory mCycleInventory;
    private UiCycleInventoryPrompt mUiCycleInventoryPrompt;
    /// <summary>
    /// Parallel to mItems: entry i has inventory ID mInventoryIDs[i], as long as entries are added
    /// only through OnItemLoaded.
    /// </summary>
    private List<int> mInventoryIDs = new List<int>();

    private CycleController mCycleController;
    public CycleController pCycleController
    {
        set
        {
            mCycleController = value;                            
        }
    }

    public override void Initialize(UiInterface parentInt)
    {
        // The category is set before base initialization, and the store request is made after it.
        mCategoryID = _DefaultCategoryID;
        mCycleInventory = GetComponent<UiCycleInventory>();
        base.Initialize(parentInt);
        AddAllStoreItems();
    }

    /// <summary>
    /// Only BtnWeapon clicks act. The previously pressed toggle is raised so that only one stays
    /// down.
    /// </summary>
    public override void ProcessSelected(UiItem item, int idx)
    {
        base.ProcessSelected(item, idx);
        // Selecting the parent entry makes GetSelectedItemIndex return that entry's position in
        // the menu.
        SetSelectedItem(item.GetParentItem());
        if (item != null && item.GetName() == "BtnWeapon")
        {
            if (mPrevSelected != null && mPrevSelected != (UiToggleButton)item)
            {
                if (!mPrevSelected.IsUp())
                    mPrevSelected.SetStateUp(true);
            }
            mPrevSelected = (UiToggleButton)item;
            if (CycleGameManager.pInstance._CycleController != null)
            {
                int inventoryID = getInventoryID(GetSelectedItemIndex());
                int weaponCatID = CycleGameManager.pInstance.GetWeaponRelatedThemeId(inventoryID);

                // -1 means the weapon is not owned in this category.
                int idx1 = CommonInventoryDataOffline.pInstance.FindItemIndex(inventoryID, mCategoryID);
                if (idx1 == -1)
                {
                    //Not available

                    if (CommonInventoryDataOffline.pInstance.FindItem(weaponCatID) != null || CommonInventoryDataOffline.pInstance.IsItemPurchased("" + weaponCatID))
                    {
                        //Have Cat, but not have the weapon                        
                        ShowMessageDB(inventoryID, true);
                    }
                    else
                    {
                        //Have No Cat -- So please go to store here.
                        ShowMessageDB(inventoryID, false);
                    }
                }
                else
                {
                    //Selecte
                    CycleGameManager.pInstance._CycleController.SelectWeapon(inventoryID);
                    // Equips the weapon, then refreshes the controller's weapons.
                    CycleGameManager.pInstance._CycleController.UpdateWeapons();
                }
            }

        }
    }

    /// <summary>
    /// With isBuyed true the grayed-out message is shown and the prompt gets false for its store
    /// flag; otherwise the buy-from-store message is used. Both menus stay disabled until
    /// OnBackFromDialog.
    /// </summary>
    private void ShowMessageDB(int invID, bool isBuyed)
    {
        String message;
        if (isBuyed)
            message = CycleGameManager.pInstance._CycleController.GetWeaponGrayedOutClickMsg(invID);
        else
            message = CycleGameManager.pInstance._CycleController.GetBuyFromStoreMsg(invID);
        SetDisabled(true);
        mCycleInventory.SetDisabled(true);

        GameObject newObj = (GameObject)Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiCycleInventoryPromptDB"));
        mUiCycleInventoryPrompt = (UiCycleInventoryPrompt)newObj.GetComponent("UiCycleInventoryPrompt");
        mUiCycleInventoryPrompt.ShowDB(invID, message, !isBuyed, gameObject, StoreItemType.WEAPON);
    }

    /// <summary>
    /// Moves the selected entry to the state that SetVisibility gives when the theme is owned but
    /// the weapon is not: buy marker hidden and lock shown. It then re-enables input.
    /// </summary>
    public void MarkItemBought(StoreItemType itemType)
    {
        if (itemType == StoreItemType.WEAPON)
        {
            UiItem btnBuy = GetSelectedItem().FindChildItem("BtnBuy");
            if (btnBuy != null)
                btnBuy.SetVisibility(false);
            UiItem aLock = GetSelectedItem().FindChildItem("AniLock");
            if (aLock != null)
            {
                aLock.SetVisibility(true);
            }
            else
            {
                AddLock(GetSelectedItem());
            }
            OnBackFromDialog();
        }
    }

    public void OnBackFromDialog()
    {
        SetDisabled(false);
        mCycleInventory.SetDisabled(false);
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index that has no recorded ID.
    /// </summary>
    private int getInventoryID(int index)
    {
        return mInventoryIDs[index];
    }

    /// <summary>
    /// Owned weapons get no marker. Unowned ones get a lock when their related theme is owned or
    /// purchased, and a buy marker otherwise.
    /// </summary>
    public void AddProperties(UiItem item, int inventoryID)
    {
        int idx = CommonInventoryDataOffline.pInstance.FindItemIndex(inventoryID, mCategoryID);

        if (idx < 0)
        {
            int weaponInventoryID = CycleGameManager.pInstance.GetWeaponRelatedThemeId(inventoryID);
            if (CommonInventoryDataOffline.pInstance.FindItem(weaponInventoryID) != null || 
                    CommonInventoryDataOffline.pInstance.IsItemPurchased("" + weaponInventoryID))
                AddLock(item);
            else
                AddBuy(item);
        }
    }

    public void AddLock(UiItem item)
    {
        // Named "AniLock" so that later lookups reuse this icon instead of adding another.
        UiItem aLock = new UiItem(_LockedIcon, _LockIconOffX, _LockIconOffY, 0);
        aLock.SetInteractive(false);
        aLock.SetCenterReg(true);
        aLock.SetScaleInPixels(60, 60);
        aLock.SetName("AniLock");
        item.AddChildItem(aLock);
    }

    public void AddBuy(UiItem item)
    {
        UiItem btnBuy = item.FindChildItem("BtnBuy");
        btnBuy.SetVisibility(true);
        btnBuy.SetInteractive(false);
    }

    public void AddAllStoreItems()
    {
        ItemsInStoreData.Load(CycleGameManager.STORE_ID, gameObject);
    }

    public void OnItemLoaded(UiInventoryItemData invItemData)
    {
        // When the template is missing, nothing is added to either list, so mItems and
        // mInventoryIDs stay aligned.
        UiItem item = mCycleInventory.DuplicateItemTemplate();
        int inventoryID = 0;
        if (item != null)
        {
            inventoryID = invItemData._ItemID;            
            UiItem weaponSlot = item.FindChildItem("AniWeapon");
            if (weaponSlot != null)
            {
                weaponSlot.SetTexture(invItemData._IconTexture);
            }
            else
            {
                UtDebug.LogError("Templete weapon slot not availabele ");
            }

            AddProperties(item, inventoryID);
            // AddItem comes just before the ID is added, which keeps both lists at the same index.
            AddItem(item);
            mInventoryIDs.Add(inventoryID);
            item.SetVisibility(true);
        }
        else
        {
            UtDebug.LogError("Templete not availabele ");
        }
    }

    public void OnStoreLoaded()
    {
        ItemData[] items = ItemsInStoreData.GetItems(CycleGameManager.STORE_ID);
        int invID;
        //Studio Weapons
        foreach (ItemData wItem in items)
        {
            invID = wItem.ItemID;
            // Each item is requested at 80 pixels with quantity 1.
            UiInventoryItemData UiItemData = new UiInventoryItemData(this, wItem, 80, 1);
            UiItem loaderItem = CoBundleLoader.GetLoadingItemStatic(UiItemData);
            UiItemData.LoadResource();
        }
    }

    /// <summary>
    /// When shown, each entry is put into one of three states: owned (no markers), theme owned
    /// (lock only) or not owned (buy marker).
    /// </summary>
    public override void SetVisibility(bool t)
    {
        base.SetVisibility(t);
        if (t == true)
        {
            for (int i = 0; i < mInventoryIDs.Count; i++)
            {
                UiItem aLock = mItems[i].FindChildItem("AniLock");

                int inventoryID = mInventoryIDs[i];
                int idx1 = CommonInventoryDataOffline.pInstance.FindItemIndex(mInventoryIDs[i], mCategoryID);
                if (idx1 != -1)
                {
                    //Move to available
                    if (aLock != null)
                        aLock.SetVisibility(false);
                    UiItem btnBuy = mItems[i].FindChildItem("BtnBuy");
                    if (btnBuy != null)
                        btnBuy.SetVisibility(false);
                }
                else
                {
                    int weaponInventoryID = CycleGameManager.pInstance.GetWeaponRelatedThemeId(inventoryID);
                    if (CommonInventoryDataOffline.pInstance.FindItem(weaponInventoryID) != null || CommonInventoryDataOffline.pInstance.IsItemPurchased("" + weaponInventoryID))
                    {                        
                        //Move to Lock but buy
                        UiItem btnBuy = mItems[i].FindChildItem("BtnBuy");
                        if (btnBuy != null)
                            btnBuy.SetVisibility(false);

                        if (aLock != null)
                            aLock.SetVisibility(true);
                        else
                            AddLock(mItems[i]);
                    }
                    else
                    {                        
                        //Move to Buy
                        AddBuy(mItems[i]);
                    }
                }
            }
        }
    }

    public void GoToStore()
    {
        // CloseInventory also sends OnCycleInventoryClose before the store is opened.
        SetVisibility(false);
        mCycleInventory.CloseInventory();
        CycleGameManager.pInstance.PushToStoreFromInventory();
    }
}
