using System.Collections.Generic;
using UnityEngine;

// Stand-in for the listener that relays the In-App Billing (Prime31, Android) plugin's events to the
// objects in its message list.
public class IABAndroidEventListener : MonoBehaviour
{
	private static IABAndroidEventListener mInstance;
	private List<GameObject> mMsgList = new List<GameObject>();

	public static IABAndroidEventListener pInstance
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
