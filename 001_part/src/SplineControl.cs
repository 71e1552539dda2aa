using UnityEngine;

/// <summary>
/// Moves its object along a spline at Speed; CurrentPos is the distance along mSpline and
/// mEndReached is set when the end is passed.
/// </summary>
public class SplineControl : MonoBehaviour
{
	public float	Speed;
	public float	CurrentPos;

	[System.NonSerialized]
	public Spline	mSpline;
	[System.NonSerialized]
	public bool		mEndReached;

	public virtual void Start()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Update()
	{
		throw new System.NotImplementedException();
	}

	public void SetSpline(Spline inSpline)
	{
		mSpline = inSpline;
	}

	public virtual void SetPosOnSpline(float inPos)
	{
		throw new System.NotImplementedException();
	}

	public void MoveOnSpline(float inDist)
	{
		SetPosOnSpline(CurrentPos + inDist);
	}
}
