using UnityEngine;

/// <summary>
/// An item that plays the bitmap animations of its item info (_AnimInfo).
/// loops -1 plays until Stop; speed scales the frame rate.
/// </summary>
public class UiAnim2D : UiItem
{
	protected int		mCurAnim		= -1;
	protected int		mLoops;
	protected float		mSpeed			= 1f;
	protected int		mFrame;
	protected float		mAnimTime;
	protected bool		mPlaying		= false;

	public UiAnim2D( UiItemInfo info) : base( info)
	{
	}

	public void Play( string inName, int loops, float speed)
	{
		if ( mItemInfo._AnimInfo == null)	return;
		for ( int i = 0; i < mItemInfo._AnimInfo.Length; i++)
		{
			if ( mItemInfo._AnimInfo[i]._Name == inName)
			{
				Play( i, loops, speed);
				return;
			}
		}
	}

	public void Play( int idx, int loops, float speed)
	{
		if ( mItemInfo._AnimInfo == null || idx < 0 || idx >= mItemInfo._AnimInfo.Length)	return;
		mCurAnim = idx;
		mLoops = loops;
		mSpeed = speed;
		mFrame = 0;
		mAnimTime = 0;
		mPlaying = true;
	}

	public void Stop()
	{
		mPlaying = false;
	}
}
