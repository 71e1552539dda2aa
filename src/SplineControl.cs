using UnityEngine;

/// <summary>
/// Moves its object along a spline at Speed; CurrentPos is the distance along mSpline and
/// mEndReached is set when the end is reached. The spline is built from _Path, or given by
/// SetSpline.
/// </summary>
public class SplineControl : MonoBehaviour
{
	public float	Speed;
	public float	CurrentPos;

	// The path whose children, in order, are the control points.
	public Transform	_Path;

	[System.NonSerialized]
	public Spline	mSpline;
	[System.NonSerialized]
	public bool		mEndReached;

	public virtual void Start()
	{
		if (mSpline == null && _Path != null)
		{
			mSpline = new Spline(_Path);
		}
	}

	// At a Speed of 0 the object is left where it is.
	public virtual void Update()
	{
		if (mSpline != null && Speed != 0)
		{
			SetPosOnSpline(CurrentPos + Speed * Time.deltaTime);
		}
	}

	public void SetSpline(Spline inSpline)
	{
		mSpline = inSpline;
	}

	/// <summary>
	/// Places the object at inPos along the spline (clamped to it) with the spline's rotation.
	/// </summary>
	public virtual void SetPosOnSpline(float inPos)
	{
		Vector3 pos;
		Quaternion rot;
		CurrentPos = mSpline.GetPosQuatByDist(inPos, out pos, out rot);
		if (inPos >= mSpline.mLinearLength)
		{
			mEndReached = true;
		}
		transform.position = pos;
		transform.rotation = rot;
	}

	public void MoveOnSpline(float inDist)
	{
		SetPosOnSpline(CurrentPos + inDist);
	}
}
