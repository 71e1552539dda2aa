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

    // The path whose children, in order, are the control points of the piece's spline.
    public Transform _Path;

    public float _ColorFadeTime = 1.0f;

    [System.NonSerialized]
    public Spline mSpline;

    private Color mColor = Color.white;

    private Color mFadeFrom;

    private Color mFadeTo;

    private float mFadeTime = -1;

    /// <summary>
    /// Builds the spline once; the game calls Start right after Instantiate and the engine calls
    /// it again later.
    /// </summary>
    public void Start()
    {
        if (mSpline == null)
        {
            mSpline = new Spline(_Path);
        }
    }

    public void Update()
    {
        if (mFadeTime >= 0)
        {
            mFadeTime += Time.deltaTime;
            ApplyColor(Color.Lerp(mFadeFrom, mFadeTo, mFadeTime / _ColorFadeTime));
            if (mFadeTime >= _ColorFadeTime)
            {
                mFadeTime = -1;
            }
        }
    }

    /// <summary>
    /// Tints every renderer of the piece, at once or blending over _ColorFadeTime seconds.
    /// </summary>
    public void SetColor(Color color, bool fade)
    {
        if (fade)
        {
            mFadeFrom = mColor;
            mFadeTo = color;
            mFadeTime = 0;
        }
        else
        {
            mFadeTime = -1;
            ApplyColor(color);
        }
    }

    void ApplyColor(Color color)
    {
        mColor = color;
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.color = color;
        }
    }
}
