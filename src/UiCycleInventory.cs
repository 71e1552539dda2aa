/*
 * Runs the cycle inventory screen, where the player picks a rider and a character from the store
 * lists and sees the chosen models live in the scene; locked entries open a purchase prompt
 * instead. Update waits until PSSlideStoreData is ready and then, once, builds arrays parallel to
 * the store lists, reads purchase state, fills both scroll menus from a template, starts the icon
 * bundle load and marks locked entries. Choosing an entry destroys the current model and either
 * instantiates its cached prefab or loads its bundle, whose callback caches the prefab and
 * instantiates whatever is selected at that time. SetCharacterPosition joins the character to the
 * rider's CycleController once both exist. Enabling switches to the inventory camera, and
 * disabling restores the main camera and unloads the bundles of every entry that is not equipped.
 */
using UnityEngine;
using System;

public class UiCycleInventory : UiInterface
{
    public GameObject _CycleMarkerObj;
    /// <summary>
    /// Receives an "OnCycleInventoryClose" message from CloseInventory; when it is null, closing
    /// sends no message.
    /// </summary>
    public GameObject _MessageObject;

    private UiButton mBtnClose;
    private UiButton mBtnEquip;
    /// <summary>
    /// Template handed out by DuplicateItemTemplate, which the weapon menu uses to build its
    /// entries.
    /// </summary>
    private UiItem mTemplateWeapon;
    private UiButton mBtnAvatarScrollLt;
    private UiButton mBtnAvatarScrollRt;
    private UiCycleInventoryMenu mMenu;
    private Vector3 mSCOldP;
    private Quaternion mSCOldR;
    private Vector3 mScChildOldP;
    private Vector3 mAvatarOldP;
    private Camera mMainCam;
    private Camera mCycleCam;
    /// <summary>
    /// Weapon ID captured in OnEnable and compared in OnDisable to decide whether the SelectWeapon
    /// analytics event is logged.
    /// </summary>
    private int mSelectedWeaponID;
    private UiCycleVehicleInventoryMenu mRideScroll;
    private UiCyclePlayerInventoryMenu mCharScroll;

    /// <summary>
    /// Makes the store setup in Update run only once, on the first frame PSSlideStoreData.pIsReady
    /// is true.
    /// </summary>
    private bool isDataCopied = false;

    /// <summary>
    /// Degrees per second; ProcessMouseDown scales it by frame time, so at 40 and 0.02 s per frame
    /// each call turns the rider by 0.8 degrees.
    /// </summary>
    public float _CycleRotationSpeed = 40.0f;

    public string _IconsBundleName = "RS_DATA/StoreIcons.unity3d";

    /// <summary>
    /// Placeholder icon given to every entry until SetItemTextures replaces it with the bundle
    /// icon.
    /// </summary>
    public Texture _LoadingGears;
    /// <summary>
    /// Values set in the inspector are replaced by the store settings in GetStoreDataList.
    /// </summary>
    public CharacterData[] _CharacterDataList;

    public RiderData[] _RiderDataList;
    public AudioClip _HostPlayVO;

    /// <summary>
    /// These arrays are parallel to _RiderDataList and _CharacterDataList, so index i in each
    /// refers to the same store entry and the same scroll position.
    /// </summary>
    private GameObject[] mCharacterObjects;
    private GameObject[] mRiderObjects;
    private Texture[] mRiderIcons;
    private Texture[] mCharIcons;
    private UiItem[] mRiderItems;
    private UiItem[] mCharItems;
    private bool[] mRiderUnLocked;
    private bool[] mCharUnLocked;
    /// <summary>
    /// -1 means nothing has been picked yet, so the first pick of any index counts as a change.
    /// </summary>
    private int mSelectedChar = -1;
    private int mSelectedRide = -1;
    private int mSelectedWeapon = -1;

    private UiItem mCharTemplate;
    private UiItem mRideTemplate;
    private UiItem mBtnPlay;
    private UiItem mBtnBack;
    /// <summary>
    /// Both start as the game's current cycle controller object and its low-detail avatar, and are
    /// destroyed and replaced as the player picks other entries.
    /// </summary>
    private GameObject mCurrentRider;
    private GameObject mCurrentCharacter;

    public override void Initialize()
    {
        base.Initialize();
        // Character, ride and weapon entries are all duplicated from the same "TemplateWeapon"
        // item.
        mCharTemplate = FindItem("TemplateWeapon");
        mRideTemplate = FindItem("TemplateWeapon");
        mRideScroll = GetComponent<UiCycleVehicleInventoryMenu>();
        mCharScroll = GetComponent<UiCyclePlayerInventoryMenu>();

        mBtnClose = (UiButton)FindItem("BtnClose");
        mBtnEquip = (UiButton)FindItem("BtnEquip");
        mBtnAvatarScrollLt = (UiButton)FindItem("BtnCmCycleScrollLt");
        mBtnAvatarScrollRt = (UiButton)FindItem("BtnCmCycleScrollRt");

        mMenu = GetComponent<UiCycleInventoryMenu>();
        mTemplateWeapon = FindItem("TemplateWeapon");
        // Reads CycleGameManager.pInstance._CycleController, so the game's controller must exist
        // before Initialize runs.
        mCurrentRider = CycleGameManager.pInstance._CycleController.gameObject;
        mCurrentCharacter = CycleGameManager.pInstance._CycleController._AvatarLo;
        mSelectedWeapon = CycleGameManager.pInstance._CycleController.pActiveWeaponID;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        // mCycleCam is assigned in OnEnable, which must have run before Update; an error is logged
        // on every frame while the inventory camera has an AudioListener.
        AudioListener listener = mCycleCam.GetComponent<AudioListener>();
        if (listener != null)
            Debug.LogError("Got some audio listner");
        if (!isDataCopied)
        {
            if (PSSlideStoreData.pIsReady)
            {
                // The order matters: GetStoreDataList allocates the arrays that the next calls
                // fill, and the Add calls create the item arrays that UpdateItemLockInfo and the
                // icon callback write to.
                isDataCopied = true;
                GetStoreDataList();
                GetItemLockInfo();
                AddRideItems();
                AddCharacterItems();
                // The items already exist by this point, so SetItemTextures can run even if the
                // callback fires before Load returns.
                RsResourceManager.Load(_IconsBundleName, StoreAssetLoaded);
                UpdateItemLockInfo();
            }
        }
    }

    /// <summary>
    /// Unlocked entries get their icon child enabled, and locked ones get the buy marker through
    /// AddBuy.
    /// </summary>
    public void UpdateItemLockInfo()
    {
        for (int i = 0; i < _CharacterDataList.Length; i++)
        {
            if (mCharUnLocked[i])
                mCharItems[i].FindChildItem("AniWeapon").SetDisabled(false);
            else
                AddBuy(mCharItems[i]);
        }
        for (int i = 0; i < _RiderDataList.Length; i++)
        {
            if (mRiderUnLocked[i])
                mRiderItems[i].FindChildItem("AniWeapon").SetDisabled(false);
            else
                AddBuy(mRiderItems[i]);
        }
    }

    /// <summary>
    /// The buy button is shown only as a marker and is made non-interactive.
    /// </summary>
    public void AddBuy(UiItem item)
    {
        UiItem btnBuy = item.FindChildItem("BtnBuy");
        btnBuy.SetVisibility(true);
        btnBuy.SetInteractive(false);
    }

    /// <summary>
    /// Reads ownership by the item's ID as a string; OnEnable calls it again, so selection checks
    /// see current purchases even though entry visuals change only here at setup or in
    /// MarkItemBought.
    /// </summary>
    public void GetItemLockInfo()
    {
        for (int i = 0; i < _CharacterDataList.Length; i++)
        {
            mCharUnLocked[i] = CommonInventoryDataOffline.pInstance.IsItemPurchased(_CharacterDataList[i].itemId.ToString());
        }
        for (int i = 0; i < _RiderDataList.Length; i++)
        {
            mRiderUnLocked[i] = CommonInventoryDataOffline.pInstance.IsItemPurchased(_RiderDataList[i].itemId.ToString());
        }
    }

    /// <summary>
    /// Swaps in the store's lists, sizes every parallel array to them and seeds each icon with
    /// _LoadingGears.
    /// </summary>
    public void GetStoreDataList()
    {
        _CharacterDataList = PSSlideStoreData.pSlideStoreSettings.characterDataList;
        _RiderDataList = PSSlideStoreData.pSlideStoreSettings.riderDataList;

        mRiderObjects = new GameObject[_RiderDataList.Length];
        mCharacterObjects = new GameObject[_CharacterDataList.Length];

        mRiderUnLocked = new bool[_RiderDataList.Length];
        mCharUnLocked = new bool[_CharacterDataList.Length];

        mRiderIcons = new Texture[_RiderDataList.Length];
        for (int i = 0; i < _RiderDataList.Length; i++)
        {
            mRiderIcons[i] = _LoadingGears;
        }
        mCharIcons = new Texture[_CharacterDataList.Length];
        for (int i = 0; i < _CharacterDataList.Length; i++)
        {
            mCharIcons[i] = _LoadingGears;
        }

    }

    /// <summary>
    /// Callback for the icons bundle; only COMPLETE and ERROR are acted on, and any other event is
    /// ignored.
    /// </summary>
    public void StoreAssetLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            Debug.Log("asset loaded is = " + inURL);
            SetItemTextures();
        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            Debug.Log("Failed to load store asset data");
        }
    }

    public void SetItemTextures()
    {
        for (int i = 0; i < _RiderDataList.Length; i++)
        {
            // The asset path is the bundle name, a slash and the entry's iconName; both the cached
            // icon and the visible entry are updated.
            Texture loadedTexture = (Texture)RsResourceManager.LoadAssetFromBundle(_IconsBundleName + "/" + _RiderDataList[i].iconName);
            mRiderIcons[i] = loadedTexture;
            mRiderItems[i].FindChildItem("AniWeapon").SetTexture(loadedTexture);
        }
        for (int i = 0; i < _CharacterDataList.Length; i++)
        {
            Texture loadedTexture = (Texture)RsResourceManager.LoadAssetFromBundle(_IconsBundleName + "/" + _CharacterDataList[i].iconName);
            mCharIcons[i] = loadedTexture;
            mCharItems[i].FindChildItem("AniWeapon").SetTexture(loadedTexture);
        }
    }

    /// <summary>
    /// A locked entry opens the purchase prompt, and picking the entry that is already selected
    /// does nothing. Otherwise the old rider is destroyed and the new one is either instantiated
    /// from the cache or loaded, with RiderObjectLoaded instantiating it later.
    /// </summary>
    public void SelectedRiderItem()
    {
        int idx = mRideScroll.GetSelectedItemIndex();
        if (mRiderUnLocked[idx])
        {
            if (mSelectedRide != idx)
            {
                mSelectedRide = idx;
                if (mCurrentRider)
                {
                    mSelectedWeapon = mCurrentRider.GetComponent<CycleController>().pActiveWeaponID;
                    if (mCurrentCharacter)
                    {
                        // Detaching first keeps the character alive, because destroying a
                        // GameObject in Unity also destroys its children.
                        mCurrentCharacter.transform.parent = null;
                    }
                    Destroy(mCurrentRider);
                    mCurrentRider = null;
                }
                // The game's cycle ID changes at once, before the model exists; OnDeactive relies
                // on it to keep this rider's bundle loaded.
                CycleGameManager.pInstance.pCurrentCycleID = _RiderDataList[idx].itemId;
                if (mRiderObjects[idx] == null)
                {
                    // Bundle path is "RS_DATA/" + prefabName + ".unity3d"; mSelectedRide equals
                    // idx here.
                    RsResourceManager.Load("RS_DATA/" + _RiderDataList[mSelectedRide].prefabName + ".unity3d", RiderObjectLoaded);
                }
                else if (mCurrentRider == null)
                {
                    Debug.Log("Rider instantiated");

                    // SetCharacterPosition finishes the wiring if a character is already present.
                    mCurrentRider = (GameObject)Instantiate(mRiderObjects[idx]);
                    SetCharacterPosition();
                }
            }
        }
        else
        {
            ShowMessageDB(_RiderDataList[idx].itemId, StoreItemType.RIDE);
        }
    }

    /// <summary>
    /// Disables this interface and spawns the prompt prefab from Resources, giving it this
    /// gameObject and the item type.
    /// </summary>
    private void ShowMessageDB(string invID, StoreItemType itemType)
    {
        SetDisabled(true);

        GameObject newObj = (GameObject)Instantiate((GameObject)RsResourceManager.LoadAssetFromResources("PfUiCycleInventoryPromptDB"));
        UiCycleInventoryPrompt prompt = (UiCycleInventoryPrompt)newObj.GetComponent("UiCycleInventoryPrompt");
        prompt.ShowDBItemBuy(invID, null, gameObject, itemType);
    }

    /// <summary>
    /// Unlocks whatever entry the matching scroll has selected now, so the selection must not
    /// change while the prompt is open. Any other item type leaves the interface disabled.
    /// </summary>
    public void MarkItemBought(StoreItemType itemType)
    {
        if (itemType == StoreItemType.RIDE)
        {
            mRiderUnLocked[mRideScroll.GetSelectedItemIndex()] = true;

            UiItem btnRider = mRideScroll.GetSelectedItem();
            btnRider.SetDisabled(false);

            UiItem btnBuy = btnRider.FindChildItem("BtnBuy");

            if (btnBuy != null)
                btnBuy.SetVisibility(false);
            SetDisabled(false);
        }
        else if (itemType == StoreItemType.CHAR)
        {
            mCharUnLocked[mCharScroll.GetSelectedItemIndex()] = true;

            UiItem btnChar = mCharScroll.GetSelectedItem();
            btnChar.SetDisabled(false);

            UiItem btnBuy = btnChar.FindChildItem("BtnBuy");

            if (btnBuy != null)
                btnBuy.SetVisibility(false);
            SetDisabled(false);
        }
    }

    /// <summary>
    /// Same flow as SelectedRiderItem, except the old character is destroyed directly and
    /// pCurrentAvatarID is updated.
    /// </summary>
    public void SelectedCharItem()
    {
        int idx = mCharScroll.GetSelectedItemIndex();
        if (mCharUnLocked[idx])
        {
            if (mSelectedChar != idx)
            {
                mSelectedChar = idx;
                if (mCurrentCharacter)
                {
                    Destroy(mCurrentCharacter);
                    mCurrentCharacter = null;
                }
                CycleGameManager.pInstance.pCurrentAvatarID = _CharacterDataList[idx].itemId;
                if (mCharacterObjects[idx] == null)
                {
                    RsResourceManager.Load("RS_DATA/" + _CharacterDataList[mSelectedChar].prefabName + ".unity3d", CharObjectLoaded);
                }
                else if (mCurrentCharacter == null)
                {
                    UtDebug.Log("Character instantiated", 15);

                    mCurrentCharacter = (GameObject)Instantiate(mCharacterObjects[idx]);
                    SetCharacterPosition();
                }
            }
        }
        else
        {
            ShowMessageDB(_CharacterDataList[idx].itemId, StoreItemType.CHAR);
        }
    }

    public void RiderObjectLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            Debug.Log("Rider asset loaded is = " + inURL);
            // Each rider whose prefabName appears inside inURL gets its own asset from the loaded
            // bundle, so one name containing another will match both.
            for (int i = 0; i < _RiderDataList.Length; i++)
            {
                String currentname = _RiderDataList[i].prefabName;
                if (inURL.Contains(currentname))
                {
                    string path = "RS_DATA/" + currentname + ".unity3d/" + currentname;

                    // Only the first load fills a slot; later matches keep the prefab that is
                    // already cached.
                    if (mRiderObjects[i] == null)
                    {
                        mRiderObjects[i] = (GameObject)RsResourceManager.LoadAssetFromBundle(path);
                    }

                }
            }
            // Uses the selection at callback time. If A is picked and loading and B is then picked
            // and loading, A's completion finds mRiderObjects[B] null and does nothing, and B's
            // completion instantiates B.
            if (mCurrentRider == null && mRiderObjects[mSelectedRide] != null)
            {
                UtDebug.Log("Rider instantiated", 15);
                mCurrentRider = (GameObject)Instantiate(mRiderObjects[mSelectedRide]);
                SetCharacterPosition();
            }

        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            UtDebug.Log("Rider Failed to load store asset data");
        }
    }

    public void CharObjectLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            Debug.Log("Char asset loaded is = " + inURL);
            // Same matching rules as RiderObjectLoaded: each match gets its own asset, and names
            // are matched by substring.
            for (int i = 0; i < _CharacterDataList.Length; i++)
            {
                String currentname = _CharacterDataList[i].prefabName;
                if (inURL.Contains(currentname))
                {
                    string path = "RS_DATA/" + currentname + ".unity3d/" + currentname;

                    if (mCharacterObjects[i] == null)
                    {
                        mCharacterObjects[i] = (GameObject)RsResourceManager.LoadAssetFromBundle(path);
                    }

                }
            }
            // Same rule as for riders: instantiate only if no character exists and the currently
            // selected one is cached.
            if (mCurrentCharacter == null && mCharacterObjects[mSelectedChar] != null)
            {
                Debug.Log("Character instantiated");
                mCurrentCharacter = (GameObject)Instantiate(mCharacterObjects[mSelectedChar]);
                SetCharacterPosition();
            }

        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            Debug.Log("Char Failed to load store asset data");
        }
    }

    /// <summary>
    /// Does nothing until both models exist, so whichever arrives second completes the wiring. The
    /// character becomes both avatars of the rider's controller, which then becomes the game's
    /// controller.
    /// </summary>
    private void SetCharacterPosition()
    {
        if (mCurrentCharacter && mCurrentRider)
        {
            CycleController cycleController = mCurrentRider.GetComponent<CycleController>();
            cycleController.Start();
            cycleController._AvatarHi = mCurrentCharacter;
            cycleController._AvatarLo = mCurrentCharacter;
            CycleGameManager.pInstance._CycleController = cycleController;
            CycleGameManager.pInstance.ResetCycleController();
            cycleController.UpdateWeapons();
        }
    }

    /// <summary>
    /// Entries are added in list order, so scroll index i matches _CharacterDataList[i], which
    /// SelectedCharItem depends on.
    /// </summary>
    private void AddCharacterItems()
    {
        mCharScroll.ClearItems();

        int count = _CharacterDataList.Length;
        mCharItems = new UiItem[_CharacterDataList.Length];
        for (int i = 0; i < count; i++)
        {
            UiItem newItem = this.DuplicateItem(mCharTemplate);
            mCharItems[i] = newItem;
            newItem.SetVisibility(true);
            newItem.SetName("Character_" + i);
            newItem.FindChildItem("AniWeapon").SetTexture(mCharIcons[i]);
            mCharScroll.AddItem(newItem);
        }
    }

    /// <summary>
    /// Same as AddCharacterItems, with names of the form "Rider_i".
    /// </summary>
    private void AddRideItems()
    {
        mRideScroll.ClearItems();

        int count = _RiderDataList.Length;
        mRiderItems = new UiItem[_RiderDataList.Length];

        for (int i = 0; i < count; i++)
        {
            UiItem newItem = this.DuplicateItem(mRideTemplate);
            mRiderItems[i] = newItem;
            newItem.SetVisibility(true);
            newItem.SetName("Rider_" + i);
            newItem.FindChildItem("AniWeapon").SetTexture(mRiderIcons[i]);
            mRideScroll.AddItem(newItem);
        }
    }

    // Invoked when item is clicked
    public override void ProcessClicked(UiItem item)
    {

        base.ProcessClicked(item);

        // The close button is the only item handled here.
        if (mBtnClose == item)
        {
            CloseInventory();
        }
    }

    /// <summary>
    /// While a ride prefab is still loading after a switch (mCurrentRider is null), the load's
    /// SetCharacterPosition makes the new rider the game's controller.
    /// </summary>
    public void CloseInventory()
    {
        // Makes the rider on screen the game's controller, refreshes its weapons and resets it
        // before the screen hides.
        if (mCurrentRider != null)
        {
            CycleController cycleController = mCurrentRider.GetComponent<CycleController>();
            CycleGameManager.pInstance._CycleController = cycleController;
            CycleGameManager.pInstance._CycleController.UpdateWeapons();
            CycleGameManager.pInstance.ResetCycleController();
        }
        SetVisibility(false);
        if (_MessageObject != null)
        {
            // Sent after hiding, so the receiver sees the inventory already invisible.
            _MessageObject.SendMessage("OnCycleInventoryClose", this);
        }
    }
    /// <summary>
    /// The close and rotate buttons are toggled together with the base interface.
    /// </summary>
    public override void SetVisibility(bool t)
    {
        base.SetVisibility(t);

        mBtnClose.SetVisibility(t);
        mBtnAvatarScrollLt.SetVisibility(t);
        mBtnAvatarScrollRt.SetVisibility(t);
    }

    public UiItem DuplicateEquipBtn()
    {
        return base.DuplicateItem(mBtnEquip);
    }

    public UiItem DuplicateItemTemplate()
    {
        return base.DuplicateItem(mTemplateWeapon);
    }

    /// <summary>
    /// Needs a child named "CycleCamera". Its camera is turned off here and turned back on in
    /// OnActive after the main camera is deactivated.
    /// </summary>
    void OnEnable()
    {
        Transform cycleCamTrans = base.transform.Find("CycleCamera");
        mCycleCam = cycleCamTrans.gameObject.GetComponent<Camera>();

        mCycleCam.enabled = false;
        mMainCam = Camera.main;
        GetItemLockInfo();
        OnActive();
        mSelectedWeaponID = CycleGameManager.pInstance._CycleController.pActiveWeaponID;
    }

    /// <summary>
    /// Restores the cameras and unloads bundles, then logs the weapon only if it changed; 3 on
    /// enable and 5 now logs "WeaponID:5".
    /// </summary>
    void OnDisable()
    {
        OnDeactive();
        CycleGameManager.pInstance._UiTitle.Show(true);
        if (mSelectedWeaponID != CycleGameManager.pInstance._CycleController.pActiveWeaponID)
            AnalyticAgent.LogEvent("SelectWeapon", "WeaponID:" + CycleGameManager.pInstance._CycleController.pActiveWeaponID.ToString());
    }

    void OnActive()
    {
        mMainCam.gameObject.SetActiveRecursively(false);
        mCycleCam.gameObject.SetActiveRecursively(true);
        mCycleCam.enabled = true;
    }

    void OnDeactive()
    {
        mMainCam.gameObject.SetActiveRecursively(true);
        mMainCam.enabled = true;
        mCycleCam.gameObject.SetActiveRecursively(false);

        //This loop below used to remove all the loaded content except the current equip. 
        for (int i = 0; i < _RiderDataList.Length; i++)
        {
            // Every rider whose itemId differs from the equipped one has its bundle path passed to
            // Unload, whether or not it was loaded.
            if (_RiderDataList[i].itemId != CycleGameManager.pInstance.pCurrentCycleID)
            {
                String unloadPath = "RS_DATA/" + _RiderDataList[i].prefabName + ".unity3d";
                RsResourceManager.Unload(unloadPath);
            }
        }
        for (int i = 0; i < _CharacterDataList.Length; i++)
        {
            if (_CharacterDataList[i].itemId != CycleGameManager.pInstance.pCurrentAvatarID)
            {
                String unloadPath = "RS_DATA/" + _CharacterDataList[i].prefabName + ".unity3d";
                RsResourceManager.Unload(unloadPath);
            }
        }

    }

    /// <summary>
    /// Buttons are matched by name. The left button gives a positive yaw and the right a negative
    /// one, applied to the game's current controller, which is the rider on screen after
    /// SetCharacterPosition.
    /// </summary>
    public override void ProcessMouseDown(UiItem inItem)
    {
        base.ProcessMouseDown(inItem);
        float rotateAngle = 0.0f;

        if (inItem.GetName() == mBtnAvatarScrollLt.GetName())
        {
            rotateAngle = _CycleRotationSpeed * Time.deltaTime;
        }
        else if (inItem.GetName() == mBtnAvatarScrollRt.GetName())
        {
            rotateAngle = -_CycleRotationSpeed * Time.deltaTime;
        }
        if (rotateAngle != 0.0f)
        {
            CycleGameManager.pInstance._CycleController.transform.Rotate(0f, rotateAngle, 0f);
        }
    }
}

/// <summary>
/// Holds one store weapon's display data and passes itself to the weapon menu once its downloads
/// finish.
/// </summary>
public class UiInventoryItemData : CoBundleItemData
{
    public string _PrefResName = String.Empty;
    public string _TextResName = String.Empty;
    public int _ItemID = -1;
    public int _Quantity = 1;
    public UiCycleInventoryMenu _Menu;
    public int _WH = 0;
    public bool _Locked = false;
    public ItemData mItem;

    public UiInventoryItemData()
    {
    }

    /// <summary>
    /// The rollover path is "Bundle/DialogName" only when Rollover exists, and the texture name is
    /// the first entry or empty. An item counts as locked only when it is marked Locked and the
    /// player is not a member.
    /// </summary>
    public UiInventoryItemData(UiCycleInventoryMenu menu, ItemData item, int wh, int quantity)
    {
        mItem = item;

        String rvoResName = String.Empty;
        if (item.Rollover != null)
            rvoResName = item.Rollover.Bundle + "/" + item.Rollover.DialogName;

        string texResName = String.Empty;
        if (item.Texture != null && item.Texture.Length > 0)
            texResName = item.Texture[0].TextureName;

        _Menu = menu;

        _ItemTextureData.Init(item.IconName);
        _ItemRVOData.Init(rvoResName);

        _PrefResName = item.AssetName;
        _TextResName = texResName;
        _ItemID = item.ItemID;
        _Quantity = quantity;
        _WH = wh;
        _Locked = item.Locked && !SubscriptionInfo.pIsMember;
    }

    /// <summary>
    /// A positive wh sizes the item square, so 80 gives 80 by 80 pixels. Entries reach the menu in
    /// download completion order, not in store order.
    /// </summary>
    public override void OnAllDownloaded()
    {
        base.OnAllDownloaded();
        if (_WH > 0)
        {
            GetItem().SetScaleInPixels(_WH, _WH);
        }
        _Menu.OnItemLoaded(this);
    }
}
