using UnityEngine;

/// <summary>
/// A path through space that is followed by distance along it: straight segments between control
/// points, with the rotation turning smoothly from point to point. mLinearLength is its length.
/// </summary>
public class Spline
{
	public float mLinearLength;

	private Vector3[]		mPoints;
	private Quaternion[]	mRotations;
	private float[]			mDists;

	/// <summary>
	/// The children of inPath, in order, are the control points (world positions; their up is the
	/// path's up there).
	/// </summary>
	public Spline(Transform inPath)
	{
		int count = inPath.childCount;
		mPoints = new Vector3[count];
		mRotations = new Quaternion[count];
		mDists = new float[count];

		for (int i = 0; i < count; i++)
		{
			mPoints[i] = inPath.GetChild(i).position;
			if (i > 0)
			{
				mDists[i] = mDists[i - 1] + Vector3.Distance(mPoints[i - 1], mPoints[i]);
			}
		}
		mLinearLength = mDists[count - 1];

		// Each point faces along the chord of its neighbours, so the rotation has no jumps.
		for (int i = 0; i < count; i++)
		{
			Vector3 dir = mPoints[Mathf.Min(i + 1, count - 1)] - mPoints[Mathf.Max(i - 1, 0)];
			mRotations[i] = Quaternion.LookRotation(dir, inPath.GetChild(i).up);
		}
	}

	/// <summary>
	/// Gives the position and rotation at inDist along the spline and returns the distance used
	/// (inDist clamped to the spline).
	/// </summary>
	public float GetPosQuatByDist(float inDist, out Vector3 outPos, out Quaternion outQuat)
	{
		float dist = Mathf.Clamp(inDist, 0, mLinearLength);

		int i = 1;
		while (i < mPoints.Length - 1 && mDists[i] < dist)
		{
			i++;
		}

		float segment = mDists[i] - mDists[i - 1];
		float t = (segment > 0) ? (dist - mDists[i - 1]) / segment : 0;
		outPos = Vector3.Lerp(mPoints[i - 1], mPoints[i], t);
		outQuat = Quaternion.Slerp(mRotations[i - 1], mRotations[i], t);
		return dist;
	}

	// C# cannot overload on ref and out alone, so this form takes the distance as a double.
	public void GetPosQuatByDist(double inDist, ref Vector3 ioPos, ref Quaternion ioQuat)
	{
		GetPosQuatByDist((float)inDist, out ioPos, out ioQuat);
	}
}
