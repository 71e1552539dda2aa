using UnityEngine;

/// <summary>
/// The player's hover cycle: rides the track spline, steers and rolls, fires its weapons and
/// blasts, carries the rider avatar and the follow camera, and keeps the weapon and shot mode
/// unlocks.
/// </summary>
public class CycleController : SplineControl
{
    public GameObject _Cycle;

    public Transform _Camera;

    public Vector3 _CameraOffset;

    public GameObject _AvatarHi;

    public GameObject _AvatarLo;

    public bool _AllowInput;

    public bool _AllowFiring;

    public int _NumBlasts;

    // Degrees of roll per second at full tilt.
    public float _SteerSpeed = 180.0f;

    // The cycle's weapons; the first one needs no inventory item.
    public CycleShooting[] _Weapons = new CycleShooting[0];

    // Shot modes by ID; mode 0 is always unlocked and shot mode n fires n + 1 shots.
    public CycleWeaponModeUnlockData[] _WeaponModes = new CycleWeaponModeUnlockData[0];

    // Degrees between the shots of one volley.
    public float _ShotSpread = 10.0f;

    public float _FireInterval = 0.25f;

    // A blast destroys the obstacles up to this far ahead.
    public float _BlastRange = 150.0f;

    public AudioClip _FireSound;

    public AudioClip _BlastSound;

    // {0} is the title of the weapon's theme.
    public LocaleString _WeaponGrayedOutText = new LocaleString("Beat the big boss of {0} to unlock this weapon.");

    public LocaleString _BuyFromStoreText = new LocaleString("Buy {0} in the store to unlock this weapon.");

    private float mRotation;

    private int mActiveWeaponID = -1;

    private CycleShooting mWeapon;

    private int mWeaponMode;

    private int mBossWeaponMode = -1;

    private float mSpeedBeforeDeath;

    private bool mInitialized;

    private bool mFiring;

    private bool mBlasting;

    private float mFireTimer;

    /// <summary>
    /// Roll around the spline in degrees.
    /// </summary>
    public float pRotation
    {
        get { return mRotation; }
    }

    public int pActiveWeaponID
    {
        get { return mActiveWeaponID; }
    }

    /// <summary>
    /// Called by hand right after Instantiate and again by the engine; the user's settings are
    /// read the first time only.
    /// </summary>
    public override void Start()
    {
        base.Start();
        if (!mInitialized)
        {
            mInitialized = true;
            ReStart();
        }
    }

    /// <summary>
    /// Ready for a new run at the current spline position: no roll, the cycle upright and not
    /// firing.
    /// </summary>
    public void Setup()
    {
        mRotation = 0;
        StopFiring();

        Vector3 pos = _Cycle.transform.localPosition;
        pos.z = 0;
        _Cycle.transform.localPosition = pos;
        _Cycle.transform.localRotation = Quaternion.identity;

        SetPosOnSpline(CurrentPos);
    }

    public void StartGame()
    {
        _AllowInput = true;
    }

    /// <summary>
    /// Reads the current user's weapon and shot modes.
    /// </summary>
    public void ReStart()
    {
        mActiveWeaponID = PlayerPrefs.GetInt(UserKey("WEAPON"), (_Weapons.Length > 0) ? _Weapons[0]._WeaponID : -1);
        mWeaponMode = 0;
        for (int i = 1; i < _WeaponModes.Length; i++)
        {
            if (IsWeaponModeUnlocked(i))
            {
                mWeaponMode = i;
            }
        }
    }

    public void AttachAvatar()
    {
        GameObject avatar = CycleGameManager.pInstance._IsLowEndDevice ? _AvatarLo : _AvatarHi;
        avatar.transform.parent = _Cycle.transform;
        avatar.transform.localPosition = Vector3.zero;
        avatar.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Stopping keeps the speed before the stop, for RestoreToSpeedBeforeDeath.
    /// </summary>
    public void SetSpeed(float speed)
    {
        if (speed == 0 && Speed != 0)
        {
            mSpeedBeforeDeath = Speed;
        }
        Speed = speed;
    }

    public void RestoreToSpeedBeforeDeath()
    {
        Speed = mSpeedBeforeDeath;
    }

    public override void Update()
    {
        if (mSpline == null || CycleGameManager.pInstance._Paused)
        {
            return;
        }

        if (_AllowInput)
        {
            mRotation = (mRotation + Input.acceleration.x * _SteerSpeed * Time.deltaTime) % 360;
        }

        if (Speed != 0 || _AllowInput)
        {
            SetPosOnSpline(CurrentPos + Speed * Time.deltaTime);
        }

        if (mBlasting && !Input.GetMouseButton(0))
        {
            mBlasting = false;
            CycleGameManager.pInstance._HUDObject.SendMessage("Blast", false);
        }

        if (_AllowInput && _AllowFiring)
        {
            UpdateFiring();
        }
        else
        {
            StopFiring();
        }
    }

    /// <summary>
    /// Past the end of its piece the cycle goes on to the next piece (the game manager's
    /// NextTrack); leaving the theme transition tunnel ends the transition.
    /// </summary>
    public override void SetPosOnSpline(float inPos)
    {
        if (inPos > mSpline.mLinearLength)
        {
            CycleGameManager gameManager = CycleGameManager.pInstance;
            if (gameManager._TrackList.Count > 1 && gameManager._TrackList[0].mSpline == mSpline)
            {
                inPos -= mSpline.mLinearLength;
                gameManager.NextTrack(false);

                if (gameManager._IsTransitionTrackLoaded)
                {
                    gameManager._IsTransitionTrackLoaded = false;
                    gameManager.OnThemeTransitionDone();
                }
            }
        }

        base.SetPosOnSpline(inPos);
        transform.RotateAround(transform.position, transform.forward, mRotation);
    }

    /// <summary>
    /// A press on the HUD's blast button blasts; a press anywhere else but another HUD button
    /// fires, again every _FireInterval while held.
    /// </summary>
    void UpdateFiring()
    {
        if (!Input.GetMouseButton(0) || mBlasting)
        {
            StopFiring();
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            UiItem button = GetHUDButtonAtMouse();
            if (button != null && button.GetName() == "BtnBlasts")
            {
                Blast();
                return;
            }
            if (button != null && button.GetName() != "BtnShoot")
            {
                return;
            }
            mFiring = true;
            mFireTimer = 0;
            CycleGameManager.pInstance._HUDObject.SendMessage("Fire", true);
        }

        if (mFiring)
        {
            mFireTimer -= Time.deltaTime;
            if (mFireTimer <= 0)
            {
                mFireTimer = _FireInterval;
                Fire();
            }
        }
    }

    void StopFiring()
    {
        if (mFiring)
        {
            mFiring = false;
            CycleGameManager.pInstance._HUDObject.SendMessage("Fire", false);
        }
    }

    // The visible HUD button under the mouse, or null.
    UiItem GetHUDButtonAtMouse()
    {
        UiInterface hud = CycleGameManager.pInstance._HUDObject.GetComponent<UiInterface>();
        Vector2 mouse = new Vector2(Input.mousePosition.x * hud._ScreenHorRes / Screen.width,
                                    (Screen.height - Input.mousePosition.y) * hud._ScreenVerRes / Screen.height);

        foreach (UiItem item in hud.mItems)
        {
            if (item is UiButton && item.IsVisible())
            {
                Vector2 pos = item.GetScreenPosition();
                Vector2 size = Vector2.Scale(item.GetSize(), item.GetScale());
                if (item.mItemInfo._CenterReg)
                {
                    pos -= size * 0.5f;
                }
                if (new Rect(pos.x, pos.y, size.x, size.y).Contains(mouse))
                {
                    return item;
                }
            }
        }
        return null;
    }

    // One volley of the active weapon: one shot per shot mode level, spread around the roll.
    void Fire()
    {
        int shots = mWeaponMode + 1;
        for (int i = 0; i < shots; i++)
        {
            GameObject projectileObj = PrProjectileManager.FireAProjectile(gameObject, mWeapon._ProjectileStartOffset, mWeapon._Projectile);
            CycleProjectile projectile = projectileObj.GetComponent<CycleProjectile>();
            projectile.pRotation = mRotation + (i - (shots - 1) * 0.5f) * _ShotSpread;
            projectile.SetSpeed(projectile.Speed + Speed);
            projectile.SetSpline(mSpline);
            projectile.SetPosOnSpline(CurrentPos + mWeapon._ProjectileStartOffset.z);
        }

        if (_FireSound != null)
        {
            SnChannel.Play(_FireSound, "SFX_Pool", true);
        }
    }

    /// <summary>
    /// Uses a blast: every obstacle up to _BlastRange ahead is destroyed and scores its points.
    /// </summary>
    void Blast()
    {
        mBlasting = true;
        if (_NumBlasts <= 0)
        {
            return;
        }

        CycleGameManager gameManager = CycleGameManager.pInstance;
        --_NumBlasts;
        gameManager._HUDObject.SendMessage("SetBlasts", _NumBlasts);
        gameManager._HUDObject.SendMessage("Blast", true);

        if (_BlastSound != null)
        {
            SnChannel.Play(_BlastSound, "SFX_Pool", true);
        }

        foreach (CycleBaseObstacle curObstacle in gameManager._ObstacleList)
        {
            CycleObstacle obstacle = curObstacle as CycleObstacle;
            if (obstacle != null && obstacle.gameObject.active && obstacle._DeleteDistance - gameManager._TotalDistance <= _BlastRange)
            {
                foreach (Transform part in obstacle._Obstacles)
                {
                    if (part != null && part.gameObject.active)
                    {
                        obstacle.DestroyObstacle(part, obstacle._Points);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Riding into an obstacle costs health on the HUD: full damage for an obstacle not yet shot,
    /// partial for one already hit. A power-up gives health.
    /// </summary>
    public void OnTriggerEnter(Collider c)
    {
        CycleBaseObstacle curObstacle = c.transform.root.GetComponent<CycleBaseObstacle>();
        CycleGameState state = CycleGameManager.pInstance.CurrentState;
        if (curObstacle == null || !c.gameObject.active ||
            state == CycleGameState.DEATH_SPIN || state == CycleGameState.DEAD || state == CycleGameState.GAME_OVER)
        {
            return;
        }

        GameObject hud = CycleGameManager.pInstance._HUDObject;
        Transform part = curObstacle.FindObstacle(c.transform);

        if (curObstacle._Type == CycleObstacleType.POWERUP)
        {
            curObstacle.DestroyObstacle((part != null) ? part : curObstacle.transform, 0);
            hud.SendMessage("UpdateHealth", ((CyclePowerUp)curObstacle)._Health);
        }
        else if (part != null)
        {
            CycleObstacle obstacle = (CycleObstacle)curObstacle;
            int damage = (obstacle.TakeHit(part) + 1 == obstacle._HitPoints) ? obstacle._FullDamage : obstacle._PartialDamage;
            obstacle.DestroyObstacle(part, 0);
            hud.SendMessage("UpdateHealth", -damage);
        }
    }

    public void SwithStateBossFight(bool bossFight)
    {
        _AllowFiring = bossFight;
    }

    /// <summary>
    /// Picks the shot mode that this big boss unlocks: the first one still locked, if any.
    /// </summary>
    public void OnBossDefeated(int themeItemID)
    {
        mBossWeaponMode = -1;
        for (int i = 1; i < _WeaponModes.Length && mBossWeaponMode < 0; i++)
        {
            if (!IsWeaponModeUnlocked(i))
            {
                mBossWeaponMode = i;
            }
        }
        AnalyticAgent.LogEvent("BossDefeated", "Theme:" + themeItemID);
    }

    /// <summary>
    /// Shows the weapon on the cycle and takes its projectile; a weapon the user does not own
    /// gives way to the first one.
    /// </summary>
    public void UpdateWeapons()
    {
        mWeapon = _Weapons[0];
        foreach (CycleShooting weapon in _Weapons)
        {
            if (weapon._WeaponID == mActiveWeaponID &&
                (weapon == _Weapons[0] || CommonInventoryDataOffline.pInstance.FindItem(weapon._WeaponID) != null))
            {
                mWeapon = weapon;
            }
        }
        mActiveWeaponID = mWeapon._WeaponID;

        foreach (CycleShooting weapon in _Weapons)
        {
            if (weapon._Model != null)
            {
                weapon._Model.SetActiveRecursively(weapon == mWeapon);
            }
        }
    }

    public void SelectWeapon(int weaponID)
    {
        mActiveWeaponID = weaponID;
        PlayerPrefs.SetInt(UserKey("WEAPON"), weaponID);
    }

    public void UnlockWeapon(int weaponID, bool save)
    {
        if (CommonInventoryDataOffline.pInstance.FindItem(weaponID) == null)
        {
            CommonInventoryDataOffline.pInstance.AddItem(weaponID, save);
        }
    }

    public string GetWeaponGrayedOutClickMsg(int weaponID)
    {
        return string.Format(_WeaponGrayedOutText.GetLocalizedString(), GetWeaponThemeTitle(weaponID));
    }

    public string GetBuyFromStoreMsg(int weaponID)
    {
        return string.Format(_BuyFromStoreText.GetLocalizedString(), GetWeaponThemeTitle(weaponID));
    }

    string GetWeaponThemeTitle(int weaponID)
    {
        foreach (CycleThemeData data in CycleGameManager.pInstance._TrackPieceData)
        {
            if (data._WeaponID == weaponID)
            {
                return data._Title.GetLocalizedString();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// True when the last big boss had no shot mode left to unlock.
    /// </summary>
    public bool IsFireShotsAlreadyUnlocked()
    {
        return mBossWeaponMode < 0;
    }

    public void UpdateShotsAlreadyUnlocked()
    {
        if (mBossWeaponMode >= 0)
        {
            UnlockWeaponMode(mBossWeaponMode);
        }
    }

    public CycleWeaponModeUnlockData GetCurWeaponModeData()
    {
        return _WeaponModes[mWeaponMode];
    }

    public CycleWeaponModeUnlockData GetWeaponModeData(int weaponModeID)
    {
        return _WeaponModes[weaponModeID];
    }

    public bool IsWeaponModeUnlocked(int weaponModeID)
    {
        return weaponModeID == 0 || PlayerPrefs.GetInt(UserKey("WEAPON_MODE" + weaponModeID), 0) == 1;
    }

    /// <summary>
    /// The highest unlocked shot mode is the one fired.
    /// </summary>
    public void UnlockWeaponMode(int weaponModeID)
    {
        PlayerPrefs.SetInt(UserKey("WEAPON_MODE" + weaponModeID), 1);
        if (weaponModeID > mWeaponMode)
        {
            mWeaponMode = weaponModeID;
        }
    }

    // Settings are kept per user: the key carries the user ID when a user is logged in.
    string UserKey(string key)
    {
        if (UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
        {
            return UserInfo.pInstance.UserID + key;
        }
        return key;
    }
}
