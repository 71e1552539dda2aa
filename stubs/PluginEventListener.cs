using System.Collections.Generic;
using UnityEngine;

// Stand-in machinery shared by the plugin event listeners: the objects registered for the plugin's
// events, and the relay of each event to them by SendMessage.
public class PluginEventListener : MonoBehaviour
{
	private List<GameObject> mMsgList = new List<GameObject>();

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

	public void Relay(string inMessage, object inArg)
	{
		foreach (GameObject go in new List<GameObject>(mMsgList))
		{
			if (go != null)
			{
				go.SendMessage(inMessage, inArg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
