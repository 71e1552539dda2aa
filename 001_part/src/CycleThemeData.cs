using System;
using UnityEngine;

/// <summary>
/// A theme the race can be played in: its store IDs, title, icon, the weapon that goes with it and
/// the track piece that Load makes ready.
/// </summary>
[Serializable]
public class CycleThemeData
{
    public CycleThemes _Theme;

    public LocaleString _Title;

    public Texture _Icon;

    public int _InventoryID;

    public string _AppStoreID;

    public int _WeaponID;

    public GameObject _Track;

    private bool mIsReady;

    public bool pIsReady
    {
        get { return mIsReady; }
    }

    public void Load(CycleTrackLoadEventHandler callback)
    {
        throw new System.NotImplementedException();
    }

    public void UnLoad()
    {
        throw new System.NotImplementedException();
    }
}
