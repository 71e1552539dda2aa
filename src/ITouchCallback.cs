/*
 * Callbacks that TouchManager calls on each listener, highest priority first, with finger id 0 and
 * positions in screen pixels from the top left.
 */
using UnityEngine;

/// <summary>
/// Receiver of the touch events that TouchManager hands out.
/// </summary>
public interface ITouchCallback
{
	void OnTouch();
	void OnFingerDown( int inFingerId, Vector2 inVecPosition);
	void OnFingerUp( int inFingerId, Vector2 inVecPosition);
	void OnTap( int inFingerId, Vector2 inVecPosition);
	void OnDragStart( Vector2 inVecPosition, int inFingerId);
	void OnDrag( Vector2 inNewPosition, Vector2 inOldPosition, int inFingerId);
	void OnDragEnd( Vector2 inVecPosition, int inFingerId);
	/// <summary>
	/// inDirection is a FlickDirections value as int; inMagnitude is the drag length in pixels,
	/// truncated.
	/// </summary>
	void OnFlick( int inFingerId, Vector2 inVecPosition, Vector2 inDeltaPos, int inDirection, int inMagnitude);
	void OnZoom( bool inZoomIn, float inDist);
	void OnRotate( bool inRight);
	void OnGesture( string inGesture);
}
