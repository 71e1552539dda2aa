using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns the touches (which arrive as the mouse) into taps, drags and flicks for its listeners,
/// highest priority first. Positions are screen pixels with the origin at the top left. It makes
/// its own object when the first listener is added.
/// </summary>
public class TouchManager : MonoBehaviour
{
	class Listener
	{
		public ITouchCallback	mCallback;
		public int				mPriority;
	}

	// A press that moves farther than this (pixels) is a drag; one released within the flick
	// time is also a flick.
	const float kDragDistance	= 10f;
	const float kFlickTime		= 0.5f;

	static List<Listener>	mListeners	= new List<Listener>();
	static TouchManager		mInstance;

	bool		mDown		= false;
	bool		mDragging	= false;
	Vector2		mStartPos;
	Vector2		mLastPos;
	float		mStartTime;

	public static void AddListener( ITouchCallback inCallback, int inPriority)
	{
		if ( inCallback == null)	return;
		RemoveListener( inCallback);

		Listener l = new Listener();
		l.mCallback = inCallback;
		l.mPriority = inPriority;

		int idx = 0;
		while ( idx < mListeners.Count && mListeners[idx].mPriority >= inPriority)	idx++;
		mListeners.Insert( idx, l);

		if ( mInstance == null)
		{
			mInstance = new GameObject( "TouchManager").AddComponent<TouchManager>();
		}
	}

	public static void RemoveListener( ITouchCallback inCallback)
	{
		for ( int i = mListeners.Count - 1; i >= 0; i--)
		{
			if ( mListeners[i].mCallback == inCallback)	mListeners.RemoveAt( i);
		}
	}

	// The live listeners, in order (those whose object was destroyed are dropped).
	static List<ITouchCallback> GetListeners()
	{
		List<ITouchCallback> list = new List<ITouchCallback>();
		for ( int i = mListeners.Count - 1; i >= 0; i--)
		{
			Object o = mListeners[i].mCallback as Object;
			if ( ( object)o != null && o == null)	mListeners.RemoveAt( i);
		}
		foreach ( Listener l in mListeners)	list.Add( l.mCallback);
		return list;
	}

	void Update()
	{
		Vector2 pos = new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		if ( Input.GetMouseButtonDown( 0))
		{
			mDown = true;
			mDragging = false;
			mStartPos = pos;
			mLastPos = pos;
			mStartTime = Time.time;
			foreach ( ITouchCallback cb in GetListeners())
			{
				cb.OnTouch();
				cb.OnFingerDown( 0, pos);
			}
		}
		else if ( mDown && Input.GetMouseButton( 0))
		{
			if ( !mDragging && Vector2.Distance( pos, mStartPos) > kDragDistance)
			{
				mDragging = true;
				foreach ( ITouchCallback cb in GetListeners())	cb.OnDragStart( mStartPos, 0);
			}
			if ( mDragging && pos != mLastPos)
			{
				foreach ( ITouchCallback cb in GetListeners())	cb.OnDrag( pos, mLastPos, 0);
			}
		}
		if ( mDown && Input.GetMouseButtonUp( 0))
		{
			mDown = false;
			Vector2 delta = pos - mStartPos;
			bool flick = mDragging && Time.time - mStartTime <= kFlickTime;
			foreach ( ITouchCallback cb in GetListeners())
			{
				cb.OnFingerUp( 0, pos);
				if ( !mDragging)	cb.OnTap( 0, pos);
				else				cb.OnDragEnd( pos, 0);
				if ( flick)			cb.OnFlick( 0, mStartPos, delta, ( int)GetDirection( delta), ( int)delta.magnitude);
			}
		}
		mLastPos = pos;
	}

	// The direction of a move (y grows downwards) in eight 45 degree sectors.
	static FlickDirections GetDirection( Vector2 delta)
	{
		float angle = Mathf.Atan2( -delta.y, delta.x) * Mathf.Rad2Deg;
		if ( angle >= 157.5f || angle < -157.5f)	return FlickDirections.eFlickDirectionLeft;
		if ( angle >= 112.5f)	return FlickDirections.eFlickDirectionUpperLeft;
		if ( angle >= 67.5f)	return FlickDirections.eFlickDirectionUp;
		if ( angle >= 22.5f)	return FlickDirections.eFlickDirectionUpperRight;
		if ( angle >= -22.5f)	return FlickDirections.eFlickDirectionRight;
		if ( angle >= -67.5f)	return FlickDirections.eFlickDirectionLowerRight;
		if ( angle >= -112.5f)	return FlickDirections.eFlickDirectionDown;
		return FlickDirections.eFlickDirectionLowerLeft;
	}
}
