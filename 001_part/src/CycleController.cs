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

    private float mRotation;

    private int mActiveWeaponID;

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

    public override void Start()
    {
        throw new System.NotImplementedException();
    }

    public void Setup()
    {
        throw new System.NotImplementedException();
    }

    public void StartGame()
    {
        throw new System.NotImplementedException();
    }

    public void ReStart()
    {
        throw new System.NotImplementedException();
    }

    public void AttachAvatar()
    {
        throw new System.NotImplementedException();
    }

    public void SetSpeed(float speed)
    {
        throw new System.NotImplementedException();
    }

    public void RestoreToSpeedBeforeDeath()
    {
        throw new System.NotImplementedException();
    }

    public void SwithStateBossFight(bool bossFight)
    {
        throw new System.NotImplementedException();
    }

    public void OnBossDefeated(int themeItemID)
    {
        throw new System.NotImplementedException();
    }

    public void UpdateWeapons()
    {
        throw new System.NotImplementedException();
    }

    public void SelectWeapon(int weaponID)
    {
        throw new System.NotImplementedException();
    }

    public void UnlockWeapon(int weaponID, bool save)
    {
        throw new System.NotImplementedException();
    }

    public string GetWeaponGrayedOutClickMsg(int weaponID)
    {
        throw new System.NotImplementedException();
    }

    public string GetBuyFromStoreMsg(int weaponID)
    {
        throw new System.NotImplementedException();
    }

    public bool IsFireShotsAlreadyUnlocked()
    {
        throw new System.NotImplementedException();
    }

    public void UpdateShotsAlreadyUnlocked()
    {
        throw new System.NotImplementedException();
    }

    public CycleWeaponModeUnlockData GetCurWeaponModeData()
    {
        throw new System.NotImplementedException();
    }

    public CycleWeaponModeUnlockData GetWeaponModeData(int weaponModeID)
    {
        throw new System.NotImplementedException();
    }

    public bool IsWeaponModeUnlocked(int weaponModeID)
    {
        throw new System.NotImplementedException();
    }

    public void UnlockWeaponMode(int weaponModeID)
    {
        throw new System.NotImplementedException();
    }
}
