using UnityEngine;

/// <summary>
/// Creates projectiles fired from an object.
/// </summary>
public class PrProjectileManager
{
	/// <summary>
	/// Makes a copy of inProjectile at inShooter, offset by inOffset in the shooter's space and
	/// turned as the shooter is, and returns it.
	/// </summary>
	public static GameObject FireAProjectile(GameObject inShooter, Vector3 inOffset, GameObject inProjectile)
	{
		Transform shooter = inShooter.transform;
		return (GameObject)Object.Instantiate(inProjectile, shooter.position + shooter.rotation * inOffset, shooter.rotation);
	}
}
