using System.Collections.Generic;
using UnityEngine;

// Stand-in for the listener that relays the Amazon in-app purchasing plugin's events to the
// objects in its message list.
public class AmazonIAPEventListener : MonoBehaviour
{
	private static AmazonIAPEventListener mInstance;
	private List<GameObject> mMsgList = new List<GameObject>();

	public static AmazonIAPEventListener pInstance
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
