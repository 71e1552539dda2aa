/*
 * Loads the asset bundle named by _BundleName on Start and sets pIsReady when the load completes
 * or fails. OnLevelReady hides the avatar's name and clears its state, then resets and starts the
 * game manager.
 */
using UnityEngine;

public class CycleLevelInit : ObStatus 
{
    public string _BundleName;

	// Use this for initialization
	void Start () 
    {
        RsResourceManager.Load(_BundleName, BundleLoadEventHandler);
	}

    void BundleLoadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            AssetBundle bundle = (AssetBundle)inObject;
            pIsReady = true;
        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            // A failed load also marks the level ready, so it is not left waiting.
            pIsReady = true;
        }
    }

    void OnLevelReady()
    {
        AvAvatar.pState = AvAvatarState.NONE;
        AvAvatar.SetDisplayNameVisible(false);
        CycleGameManager.pInstance.ResetGame();
        CycleGameManager.pInstance.OnLevelReady();
    }
}
