using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sounds in named channel pools ("Music_Pool", "SFX_Pool", ...) that can be stopped or
/// muted as a whole. A pool is the scene object of that name, its AudioSources its channels (with
/// their own loop and volume settings); when there is none, one is made with one channel. A sound
/// takes a free channel; when all are busy, inForce takes the one of lowest priority, else nothing
/// plays (null). A muted pool stays muted for later sounds.
/// </summary>
public static class SnChannel
{
	public const string DEFAULT_POOL = "DEFAULT_POOL";

	class Pool
	{
		public GameObject			mObject;
		public List<SnIChannel>		mChannels	= new List<SnIChannel>();
		public bool					mMute		= false;
	}

	static Dictionary<string, Pool> mPools = new Dictionary<string, Pool>();

	public static SnIChannel Play( AudioClip inClip, bool inForce)
	{
		return Play( inClip, DEFAULT_POOL, 0, inForce);
	}

	public static SnIChannel Play( AudioClip inClip, string inPool, bool inForce)
	{
		return Play( inClip, inPool, 0, inForce);
	}

	public static SnIChannel Play( AudioClip inClip, string inPool, int inPriority, bool inForce)
	{
		if ( inClip == null)	return null;
		Pool pool = GetPool( inPool);
		SnIChannel channel = null;
		foreach ( SnIChannel c in pool.mChannels)
		{
			if ( !c.pIsPlaying)
			{
				channel = c;
				break;
			}
			if ( inForce && ( channel == null || c.pPriority < channel.pPriority))	channel = c;
		}
		if ( channel == null)	return null;
		channel.Play( inClip, inPriority, pool.mMute);
		return channel;
	}

	public static void StopPool( string inPool)
	{
		Pool pool = FindPool( inPool);
		if ( pool == null)	return;
		foreach ( SnIChannel c in pool.mChannels)	c.Stop();
	}

	public static void MutePool( string inPool, bool inMute)
	{
		Pool pool = GetPool( inPool);
		pool.mMute = inMute;
		foreach ( SnIChannel c in pool.mChannels)	c.SetMute( inMute);
	}

	static Pool FindPool( string inPool)
	{
		Pool pool;
		if ( !mPools.TryGetValue( inPool, out pool))	return null;
		if ( pool.mObject == null)
		{
			mPools.Remove( inPool);
			return null;
		}
		return pool;
	}

	static Pool GetPool( string inPool)
	{
		Pool pool = FindPool( inPool);
		if ( pool != null)	return pool;
		pool = new Pool();
		pool.mObject = GameObject.Find( inPool);
		if ( pool.mObject == null)	pool.mObject = new GameObject( inPool);
		AudioSource[] sources = pool.mObject.GetComponents<AudioSource>();
		if ( sources.Length == 0)
		{
			AudioSource source = pool.mObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			sources = new AudioSource[] { source };
		}
		foreach ( AudioSource source in sources)
		{
			pool.mChannels.Add( new SnIChannel( source));
		}
		mPools[inPool] = pool;
		return pool;
	}
}
