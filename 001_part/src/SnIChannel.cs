using UnityEngine;

/// <summary>
/// One playing sound of a channel pool.
/// </summary>
public class SnIChannel
{
	protected AudioClip		mClip;
	protected string		mPool;
	protected bool			mLoop		= false;

	public SnIChannel( AudioClip inClip, string inPool)
	{
		mClip = inClip;
		mPool = inPool;
	}

	public bool pLoop
	{
		get { return mLoop; }
		set { mLoop = value; }
	}

	public void Stop()
	{
		throw new System.NotImplementedException();
	}
}
