using System;
using UnityEngine;

/// <summary>
/// A projectile prefab and where along the spline, relative to the shooter, it starts. For the
/// cycle's weapons also the weapon's inventory ID and its model on the cycle.
/// </summary>
[Serializable]
public class CycleShooting
{
    public GameObject _Projectile;
    public Vector3 _ProjectileStartOffset;
    public int _WeaponID;
    public GameObject _Model;
}
