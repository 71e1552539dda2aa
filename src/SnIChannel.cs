using UnityEngine;

/// <summary>
/// One channel of a pool: an AudioSource that plays one sound at a time.
/// </summary>
public class SnIChannel
{
	protected AudioSource	mSource;
	protected int			mPriority		= 0;
	// The source's own loop setting, taken up again by every new sound.
	protected bool			mDefaultLoop;

	public SnIChannel( AudioSource inSource)
	{
		mSource = inSource;
		mDefaultLoop = inSource.loop;
	}

	public bool pLoop
	{
		get { return mSource.loop; }
		set { mSource.loop = value; }
	}

	public bool pIsPlaying
	{
		get { return mSource.isPlaying; }
	}

	public int pPriority
	{
		get { return mPriority; }
	}

	public void Play( AudioClip inClip, int inPriority, bool inMute)
	{
		mSource.Stop();
		mSource.clip = inClip;
		mSource.loop = mDefaultLoop;
		mSource.mute = inMute;
		mPriority = inPriority;
		mSource.Play();
	}

	public void SetMute( bool inMute)
	{
		mSource.mute = inMute;
	}

	public void Stop()
	{
		mSource.Stop();
	}
}
