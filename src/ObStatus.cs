using UnityEngine;

/// <summary>
/// A level object that reports when it is ready. When every level object is ready, each gets
/// OnLevelReady, once.
/// </summary>
public class ObStatus : MonoBehaviour
{
	private bool mIsReady;
	private bool mLevelReadySent;

	public bool pIsReady
	{
		get { return mIsReady; }
		set
		{
			mIsReady = value;
			if (value)
			{
				CheckLevelReady();
			}
		}
	}

	private static void CheckLevelReady()
	{
		ObStatus[] all = (ObStatus[])FindObjectsOfType(typeof(ObStatus));
		foreach (ObStatus status in all)
		{
			if (!status.mIsReady)
			{
				return;
			}
		}
		foreach (ObStatus status in all)
		{
			if (!status.mLevelReadySent)
			{
				status.mLevelReadySent = true;
				status.SendMessage("OnLevelReady", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
