using UnityEngine;

/// <summary>
/// A path through space that is followed by distance along it; mLinearLength is its length.
/// </summary>
public class Spline
{
	public float mLinearLength;

	/// <summary>
	/// Gives the position and rotation at inDist along the spline and returns the distance used.
	/// </summary>
	public float GetPosQuatByDist(float inDist, out Vector3 outPos, out Quaternion outQuat)
	{
		throw new System.NotImplementedException();
	}

	// C# cannot overload on ref and out alone, so this form takes the distance as a double.
	public void GetPosQuatByDist(double inDist, ref Vector3 ioPos, ref Quaternion ioQuat)
	{
		GetPosQuatByDist((float)inDist, out ioPos, out ioQuat);
	}
}
