using UnityEngine;

/// <summary>
/// Dialog that shows the weapon a finished track has unlocked.
/// </summary>
public class UiUnlocked : UiBaseAchievements
{
	public LocaleString _GenericLevelUpText = new LocaleString("Great job Cadet! Keep blasting!");

	UiItem mImgUnlockedWeapon;
	UiItem mTxtUnlockedWeapon;
	UiItem mImgUnlockedAmmo;
	UiItem mTxtUnlockedAmmo;

	public override void Initialize()
	{
		base.Initialize();
		mImgUnlockedWeapon = FindItem("ImgUnlockedWeapon");
		mTxtUnlockedWeapon = FindItem("TxtUnlockedWeapon");
		mImgUnlockedAmmo = FindItem("ImgUnlockedFireShots");
		mTxtUnlockedAmmo = FindItem("TxtUnlockedFireShots");
	}

	/// <summary>
	/// The weapon unlocked this time (its store item's name, its icon once loaded), else a word of
	/// praise; and the shot mode unlocked with it, unless every one already was.
	/// </summary>
	public void Show(int inItemIdUnlocked, bool isWeaponAlreadyUnlocked, bool isAllFireShotsAlreadyUnlocked)
	{
		SetVisibility(true);

		mImgUnlockedWeapon.SetVisibility(false);
		ItemData item = isWeaponAlreadyUnlocked ? null : ItemsInStoreData.FindStore(CycleGameManager.STORE_ID).FindItem(inItemIdUnlocked);
		if (item != null)
		{
			mTxtUnlockedWeapon.SetText(item.ItemName);
			UiLevelUpItemData data = new UiLevelUpItemData(this, item);
			CoBundleLoader.GetLoadingItemStatic(data);
			data.LoadResource();
		}
		else
		{
			mTxtUnlockedWeapon.SetText(_GenericLevelUpText.GetLocalizedString());
		}

		mImgUnlockedAmmo.SetVisibility(!isAllFireShotsAlreadyUnlocked);
		mTxtUnlockedAmmo.SetVisibility(!isAllFireShotsAlreadyUnlocked);
		if (!isAllFireShotsAlreadyUnlocked)
		{
			CycleWeaponModeUnlockData mode = CycleGameManager.pInstance._CycleController.GetCurWeaponModeData();
			mImgUnlockedAmmo.SetTexture(mode._IconTexture);
			mTxtUnlockedAmmo.SetText(StringTable.GetStringData(mode._ShotNameID, mode._ShotName));
		}
	}

	public override void OnItemLoaded(UiLevelUpItemData idata)
	{
		mImgUnlockedWeapon.SetTexture(idata._IconTexture);
		mImgUnlockedWeapon.SetVisibility(true);
	}

	// OK goes on to the next theme.
	public override void ProcessClicked(UiItem item)
	{
		if (item.GetName() == "BtnOK")
		{
			SetVisibility(false);
			CycleGameManager.pInstance.OnBigBossEndDBOkBtnClick();
		}
	}
}
