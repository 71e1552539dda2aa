using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Stand-in for the listener that relays the ChartBoost plugin's events (ads) to the
// objects in its message list.
public class ChartBoostEventListener : MonoBehaviour
{
	private static ChartBoostEventListener mInstance;
	private List<GameObject> mMsgList = new List<GameObject>();

	public static ChartBoostEventListener pInstance
	{
		get { return mInstance; }
	}

	public void Awake()
	{
		mInstance = this;
	}

	public void AddToMsglist(GameObject inObject)
	{
		if (!mMsgList.Contains(inObject))
		{
			mMsgList.Add(inObject);
		}
	}

	public void RemoveFromMsglist(GameObject inObject)
	{
		mMsgList.Remove(inObject);
	}

	// The plugin's event inEvent (e.g. DidFailToLoadInterstitial) reaches the listed objects on the
	// next frame, as the plugin's answers do.
	public void RelayLater(string inEvent)
	{
		StartCoroutine(Relay(inEvent));
	}

	private IEnumerator Relay(string inEvent)
	{
		yield return 0;
		foreach (GameObject obj in mMsgList.ToArray())
		{
			if (obj != null)
			{
				obj.SendMessage(inEvent, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
