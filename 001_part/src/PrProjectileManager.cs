using UnityEngine;

/// <summary>
/// Creates projectiles fired from an object.
/// </summary>
public class PrProjectileManager
{
	/// <summary>
	/// Fires inProjectile from inShooter, offset by inOffset, and returns the new projectile.
	/// </summary>
	public static GameObject FireAProjectile(GameObject inShooter, Vector3 inOffset, GameObject inProjectile)
	{
		throw new System.NotImplementedException();
	}
}
