using System;
using UnityEngine;

/// <summary>
/// A monster's projectile prefab and where along the spline, relative to the monster, it starts.
/// </summary>
[Serializable]
public class CycleShooting
{
    public GameObject _Projectile;
    public Vector3 _ProjectileStartOffset;
}
