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
}
