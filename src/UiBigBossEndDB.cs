/*
 * Shows the end-of-Big-Boss panel: it plays a sound, shows the newly unlocked weapon and fire-shot
 * mode, and uses a generic congratulation text in place of whichever one was already unlocked.
 * Initialize finds the named UI items, and Show reads them, so Initialize has to run first. The
 * weapon icon loads asynchronously: Show wraps the store item in UiLevelUpItemData, and that
 * object calls OnItemLoaded on this panel once the download finishes. Clicks hide the panel and
 * pass control either to CycleGameManager or to the register UI.
 */
using UnityEngine;

/// <summary>
/// Ui displayed at the end of a Big Boss game
/// with the unlocked weapon and shot mode
/// </summary>
public class UiBigBossEndDB : UiBaseAchievements
{
    public float _VisibleTime;
    public AudioClip _Sound;
    public CycleGameManager _CycleGameMgr;

    UiItem mTxtTitle; //Title
    UiItem mImgUnlockedWeapon; //unlocked weapon icon
    UiItem mTxtUnlockedWeapon; //unlocked weapon text
    UiItem mImgUnlockedAmmo; //unlocked ammo texture
    UiItem mTxtUnlockedAmmo; //unlocked ammo text
    UiItem mOkBtn;
    UiItem mTxtMessage;
    UiItem mRegisterMsg;

    public LocaleString _GenericLevelUpText = new LocaleString("    Great job Cadet!  Keep blasting!");

    public override void Initialize()
    {
        base.Initialize();
        mTxtTitle = FindItem("TxtTitle");
        mImgUnlockedWeapon = FindItem("ImgUnlockedWeapon");
        mTxtUnlockedWeapon = FindItem("TxtUnlockedWeapon");
        // The ammo fields are bound to the FireShots items, so in this class "ammo" and "fire
        // shots" are the same row.
        mImgUnlockedAmmo = FindItem("ImgUnlockedFireShots");
        mTxtUnlockedAmmo = FindItem("TxtUnlockedFireShots");
        mOkBtn = FindItem("BtnOK");
        mTxtMessage = FindItem("TxtMessage1");
        mRegisterMsg = FindItem("BtnRegister");
    }

    public void Show(int inItemIdUnlocked, bool isWeaponAlreadyUnlocked, bool isAllFireShotsAlreadyUnlocked)
    {
        SetVisibility(true);

        // play SFX when boss is eliminated 
        if (_Sound != null)
        {
            SnChannel.Play(_Sound, "SFX_Pool", true);
        }

        //show intro message
        mTxtMessage.SetVisibility(true);

        // if the weapon data is unlocked this time, show it with the animation
        if (!isWeaponAlreadyUnlocked)
        {
            // Looks the unlocked item up in the store named by CycleGameManager.STORE_ID; if the
            // item is not found, the weapon row is left as it is.
            StoreData itemDB = ItemsInStoreData.FindStore(CycleGameManager.STORE_ID);
            ItemData item = itemDB.FindItem(inItemIdUnlocked);
            if(item != null)
            {
                // UiLevelUpItemData points back to this panel, so its OnAllDownloaded calls
                // OnItemLoaded here once the icon is ready.
                UiItem img2D = AddItem(CoBundleLoader.GetLoadingItemStatic(
                    new UiLevelUpItemData(this, item)));
                if (img2D != null)
                {
                    img2D.SetInteractive(false);
                    CoBundleItemData Idata = (CoBundleItemData)img2D.GetUserData();
                    if (Idata == null)
                    {
                        Debug.LogError("Item " + img2D.GetName() + " missing user data");
                    }
                    else
                    {
                        // Starts loading only when the data has not loaded yet, so a resource that
                        // is already loaded is not fetched again.
                        if (Idata.IsNotLoaded())
                        {
                            Idata.LoadResource();
                        }
                    }

                    // The added item is kept hidden because it only drives the load; the icon
                    // appears through mImgUnlockedWeapon in OnItemLoaded.
                    img2D.SetVisibility(false);
                    mTxtUnlockedWeapon.SetText(item.ItemName);
                }
            }
        }
        else
        {
            mImgUnlockedWeapon.SetVisibility(false);
            mTxtUnlockedWeapon.SetVisibility(false);
        }

        // if the shot mode data is unlocked this time, show it with the animation
        if (!isAllFireShotsAlreadyUnlocked)
        {
            // The icon and names for the new shot mode come from the controller's current weapon
            // mode data.
            CycleWeaponModeUnlockData nextMode = _CycleGameMgr._CycleController.GetCurWeaponModeData();
            SetAmmoData(true, nextMode._IconTexture, nextMode._ShotName, nextMode._ShotNameID, nextMode._ShotDescription, nextMode._ShotDescriptionID);
            // With a new shot mode but no new weapon, the weapon row shows the generic text with
            // its texture cleared.
            if(isWeaponAlreadyUnlocked)
            {
                mImgUnlockedWeapon.SetTexture(null);
                mImgUnlockedWeapon.SetVisibility(true);
                mTxtUnlockedWeapon.SetText(_GenericLevelUpText.GetLocalizedString());
                mTxtUnlockedWeapon.SetVisibility(true);
            }
        }
        else
        {
            // When neither was newly unlocked, the ammo row and the intro message are hidden and
            // only the generic text is shown in the weapon row.
            if (isWeaponAlreadyUnlocked)
            {
                SetAmmoData(false, null, string.Empty, 0, string.Empty, 0);
                mTxtMessage.SetVisibility(false);
                SetWeaponData(true, _GenericLevelUpText.GetLocalizedString());
            }
            else
            {
                // With a new weapon but no new shot mode, the ammo row shows the generic text
                // instead of a shot name.
                mImgUnlockedAmmo.SetTexture(null);
                mImgUnlockedAmmo.SetVisibility(true);
                mTxtUnlockedAmmo.SetText(_GenericLevelUpText.GetLocalizedString());
            }
        }

        //show register message
        if ((UserInfo.pInstance != null) && (UserInfo.pInstance.UserID != null))
        {
            mRegisterMsg.SetVisibility(false);
        }
        else
        {
            RegisterMsg registerMsg = MonetizationData.GetMonetizationRegisterMessage();
            if (registerMsg != null)
            {
                mRegisterMsg.SetText(registerMsg.message);
                mRegisterMsg.SetVisibility(true);
            }
            else
            {
                mRegisterMsg.SetVisibility(false);
            }
        }
    }

    //---------------------------------------------------------------
    // Move UI positions to handle the cases where the
    // 1) new shot mode will not be unlocked, and only one set of UIs need to be shown
    // 2) no new weapon will be unlocked, and only one set of UIs need to be showned
    private void MoveAmmoUIToPos(Vector3 inNewImgPos, Vector3 inNewTextPos)
    {
        if (mImgUnlockedAmmo != null) mImgUnlockedAmmo.SetPosition(inNewImgPos.x, inNewImgPos.y);
        if (mTxtUnlockedAmmo != null) mTxtUnlockedAmmo.SetPosition(inNewTextPos.x, inNewTextPos.y);
    }

    //---------------------------------------------------------------
    private void SetAmmoData(bool isVisible, Texture2D iconTexture, string shotName, int shotNameId, string shotDescp, int shotDescpId)
    {
        if (mImgUnlockedAmmo != null)
        {
            // A null texture keeps the current icon, while visibility still follows isVisible.
            if (iconTexture != null) mImgUnlockedAmmo.SetTexture(iconTexture);
            mImgUnlockedAmmo.SetVisibility(isVisible);
        }
        if (mTxtUnlockedAmmo != null)
        {
            mTxtUnlockedAmmo.SetText(StringTable.GetStringData(shotNameId, shotName));
            mTxtUnlockedAmmo.SetVisibility(isVisible);
        }
    }

    //---------------------------------------------------------------
    private void SetWeaponData(bool isVisible, string weaponText)
    {
        if (isVisible)
        {
            if (mImgUnlockedWeapon != null)
            {
                mImgUnlockedWeapon.SetTexture(null);
                mImgUnlockedWeapon.SetVisibility(true);
            }
            if (mTxtUnlockedWeapon != null)
            {
                mTxtUnlockedWeapon.SetText(weaponText);
                mTxtUnlockedWeapon.SetVisibility(true);
            }
        }
        else
        {
            // Only the image is hidden in this branch; the weapon text keeps its current
            // visibility.
            mImgUnlockedWeapon.SetVisibility(false);
        }
    }

    //---------------------------------------------------------------
    public override void OnItemLoaded(UiLevelUpItemData idata)
    {
        // Runs after the weapon bundle finishes, which can be some time after Show; it replaces
        // any texture Show set and makes both weapon items visible.
        if (mImgUnlockedWeapon != null)
        {
            mImgUnlockedWeapon.SetTexture(idata._IconTexture);
            mImgUnlockedWeapon.SetVisibility(true);
            mTxtUnlockedWeapon.SetVisibility(true);
        }
    }


    public override void ProcessClicked(UiItem item)
    {
        // The OK button and any item named BtnClose both close the panel and report the click to
        // the game manager.
        if (item == mOkBtn || item.GetName() == "BtnClose")
        {
            SetVisibility(false);

            _CycleGameMgr.OnBigBossEndDBOkBtnClick();
        }
        else if(item == mRegisterMsg)
        {
            //hide this UI
            SetVisibility(false);

            // This panel is handed to PushToRegister, and the register UI it returns then takes
            // exclusive input with no mask texture.
            UiRegister uiRegister =(UiRegister)CycleGameManager.pInstance.PushToRegister(this);
            UiInterface.SetExclusive(uiRegister, null);
        }
    }
}
