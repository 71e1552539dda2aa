/*
 * Power-up pickup that tags itself as POWERUP on Awake and carries a health amount.
 */
using UnityEngine;

public class CyclePowerUp : CycleBaseObstacle
{
    public int _Health;

    public void Awake()
    {
        _Type = CycleObstacleType.POWERUP;
    }
}
