using UnityEngine;

/// <summary>
/// A scene object that reports when it is ready.
/// </summary>
public class ObStatus : MonoBehaviour
{
	private bool mIsReady;

	public bool pIsReady
	{
		get { return mIsReady; }
		set { mIsReady = value; }
	}
}
