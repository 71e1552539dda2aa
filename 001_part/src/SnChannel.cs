using UnityEngine;

/// <summary>
/// Plays sounds in named channel pools ("Music_Pool", "SFX_Pool", ...) that can be stopped or
/// muted as a whole. inForce plays the clip even when the pool is busy.
/// </summary>
public static class SnChannel
{
	public const string DEFAULT_POOL = "DEFAULT_POOL";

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
		throw new System.NotImplementedException();
	}

	public static void StopPool( string inPool)
	{
		throw new System.NotImplementedException();
	}

	public static void MutePool( string inPool, bool inMute)
	{
		throw new System.NotImplementedException();
	}
}
