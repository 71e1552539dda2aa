using System;
using UnityEngine;

/// <summary>
/// A theme the race can be played in: its store IDs, title, icon, the weapon that goes with it and
/// the track piece (_TrackURL) that Load makes ready.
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

    // The track piece: "bundle URL/asset name".
    public string _TrackURL;

    private bool mIsReady;

    public bool pIsReady
    {
        get { return mIsReady; }
    }

    /// <summary>
    /// Loads the track piece from its bundle; the callback (when given) gets this theme, or null
    /// when the load failed.
    /// </summary>
    public void Load(CycleTrackLoadEventHandler callback)
    {
        mIsReady = false;
        RsResourceManager.LoadAssetFromBundle(GetBundleURL(), _TrackURL.Substring(_TrackURL.LastIndexOf('/') + 1), delegate(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
        {
            if (inEvent == RsResourceLoadEvent.COMPLETE)
            {
                _Track = (GameObject)inObject;
                mIsReady = true;
            }
            if (callback != null)
            {
                callback(mIsReady ? this : null);
            }
        }, typeof(GameObject));
    }

    public void UnLoad()
    {
        RsResourceManager.Unload(GetBundleURL());
        _Track = null;
        mIsReady = false;
    }

    string GetBundleURL()
    {
        return _TrackURL.Substring(0, _TrackURL.LastIndexOf('/'));
    }
}
