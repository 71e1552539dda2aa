using UnityEngine;

/// <summary>
/// One track piece: its spline, difficulty settings, monsters, music and the weapon unlocked by
/// beating its big boss.
/// </summary>
public class CycleTrack : MonoBehaviour
{
    public CycleDifficultySettings _EasySettings;

    public CycleDifficultySettings _MediumSettings;

    public CycleDifficultySettings _HardSettings;

    public CycleDifficultySettings _HyperSettings;

    public GameObject[] _Monster;

    public GameObject _BigBoss;

    public AudioClip _TrackMusic;

    public AudioClip _BossThrowProjectilesSnd;

    public AudioClip _BossFallAwayAfterMathSnd;

    public int _CurThemeItemId;

    public int _WeaponIdToUnlock;

    [System.NonSerialized]
    public Spline mSpline;

    public void Start()
    {
        throw new System.NotImplementedException();
    }

    public void SetColor(Color color, bool fade)
    {
        throw new System.NotImplementedException();
    }
}
