using UnityEngine;

/// <summary>
/// An item that plays the bitmap animations of its item info (_AnimInfo): loops is the number of
/// plays (-1 until Stop); speed scales the frame rate. At the end it keeps its last frame and
/// reports OnAnimEnd(anim, index) to its interface.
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
		mLoops = loops == 0 ? 1 : loops;
		mSpeed = speed;
		mFrame = 0;
		mAnimTime = 0;
		mPlaying = true;
	}

	public void Stop()
	{
		mPlaying = false;
	}

	public override void Update()
	{
		if ( mPlaying && ( mVisible || mForceUpdate))
		{
			UiItemInfo.AnimInfo anim = mItemInfo._AnimInfo[mCurAnim];
			int count = anim._Bitmaps != null ? anim._Bitmaps.Length : 0;
			mAnimTime += Time.deltaTime * anim._FrameRate * mSpeed;
			while ( mPlaying && mAnimTime >= 1f)
			{
				mAnimTime -= 1f;
				if ( ++mFrame < count)	continue;
				if ( mLoops > 0 && --mLoops == 0)
				{
					mFrame = count - 1;
					mPlaying = false;
					SendToInterface( "OnAnimEnd", this, mCurAnim);
				}
				else
				{
					mFrame = 0;
				}
			}
		}
		base.Update();
	}

	public override Vector2 GetSize()
	{
		Vector2 size = base.GetSize();
		Texture t = GetDrawTexture();
		if ( size.x <= 0 && size.y <= 0 && t != null)	size = new Vector2( t.width, t.height);
		return size;
	}

	// The current frame; before anything has played, the bitmap or else the first frame.
	protected override Texture GetDrawTexture()
	{
		if ( mCurAnim < 0 && mItemInfo._Bitmap != null)	return mItemInfo._Bitmap;
		if ( mItemInfo._AnimInfo == null || mItemInfo._AnimInfo.Length == 0)	return mItemInfo._Bitmap;
		Texture2D[] frames = mItemInfo._AnimInfo[Mathf.Max( mCurAnim, 0)]._Bitmaps;
		if ( frames == null || frames.Length == 0)	return mItemInfo._Bitmap;
		return frames[Mathf.Clamp( mFrame, 0, frames.Length - 1)];
	}
}
