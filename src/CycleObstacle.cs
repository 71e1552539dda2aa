/*
 * Obstacle group that counts hits separately for each of its parts, with every part starting at
 * _HitPoints.
 */
using UnityEngine;

public class CycleObstacle : CycleBaseObstacle
{
    public int _Points;

    public int _HitPoints = 1;

    public int _FullDamage;

    public int _PartialDamage;

    /// <summary>
    /// Remaining hits per entry of _Obstacles, in the same order.
    /// </summary>
    private int[] mObstacleHitPoints;

    public void Awake()
    {
        _Type = CycleObstacleType.OBSTACLE;
        mObstacleHitPoints = new int[_Obstacles.Length];
        for (int i = 0; i < _Obstacles.Length; i++)
        {
            mObstacleHitPoints[i] = _HitPoints;
        }
    }

    /// <summary>
    /// Decrements the matching part and returns what remains, e.g. 1 becomes 0. A transform not in
    /// the list changes nothing and returns 0.
    /// </summary>
    public int TakeHit(Transform obstacle)
    {
        for (int i = 0; i < _Obstacles.Length; i++)
        {
            if (obstacle == _Obstacles[i])
            {
                mObstacleHitPoints[i]--;
                return mObstacleHitPoints[i];
            }
        }
        return 0;
    }
}
