using System;
using UnityEngine;

/// <summary>
/// Base of anything placed on the track: its length along the spline, its child obstacles and the
/// total distance at which it is removed.
/// </summary>
public class CycleBaseObstacle : MonoBehaviour
{
    public float _Length;

    public Transform[] _Obstacles;

    [NonSerialized]
    public CycleObstacleType _Type;

    [NonSerialized]
    public float _DeleteDistance;

    /// <summary>
    /// Placed at distance along track; nextTrack is the piece after it, or null.
    /// </summary>
    public void Setup(float distance, CycleTrack track, CycleTrack nextTrack)
    {
        throw new System.NotImplementedException();
    }
}
