/*
 * Moves a boss projectile backward along the track splines while steering its roll toward a target
 * angle, and damages the player on contact. Positioning runs through SetPosOnSpline. When the
 * projectile moves off the start of a spline, it jumps onto the player-controlled track, or is
 * destroyed if already there.
 */
using UnityEngine;

public class CycleMonsterProjectile: CycleProjectile
{
    public int _BulletDamage = 20;

    /// <summary>
    /// Roll angle, in degrees, that the projectile steers toward.
    /// </summary>
    private float mRotationTarget = 0;

    public void SetRotationTarget(float rotation)
    {
        mRotationTarget = rotation;
    }
    
    public override void SetPosOnSpline(float p)
    {
        // Below the start of a spline: on track 0 the projectile is destroyed; on any other spline
        // it continues from the end of track 0, e.g. p -2 with length 200 becomes 198.
        if (p <= 0)
        {
            CycleTrack playerControlledLevelTrack = CycleGameManager.
                                        pInstance._TrackList[0].GetComponent<CycleTrack>();
            if (mSpline == playerControlledLevelTrack.mSpline )
            {
                DestroySelf(false);
                return;
            }
            else
            {
                SetSpline(playerControlledLevelTrack.mSpline); 
                p += this.mSpline.mLinearLength;
            }
        }

        CurrentPos = p;
        Vector3 outPosition;
        Quaternion outQuatData;

        CurrentPos = mSpline.GetPosQuatByDist(CurrentPos, out outPosition, out outQuatData);
        
        // Find the rotation from two points that are close, since we don't have quaternion. 
        // This gives sliding projectile but it is better than no rotation.
        Vector3 outPrevPosition;
        // Steering runs only while moving backward and not at the very start of the spline.
        if (Speed < 0 && CurrentPos - 0.01f > 0.0f)
        {
            mSpline.GetPosQuatByDist(CurrentPos - 0.01f, out outPrevPosition, out outQuatData); 
            // Outside a 5-degree band, angular velocity grows by _AngularSpeed per second toward
            // the target and is capped at ±_AngularSpeed. Inside the band it drops to zero so the
            // roll holds.
            if (Mathf.Abs(mRotationTarget - mRotation) > 5.0f)
            {
                float velDelta = _AngularSpeed * Time.deltaTime;
                // Determine which direction it should rotate.
                if (mRotationTarget < mRotation)
                    velDelta = -velDelta;
                mVelocity += velDelta;

                // Cap angular velocity
                if (mVelocity > _AngularSpeed)
                    mVelocity = _AngularSpeed;
                else if (mVelocity < -_AngularSpeed)
                    mVelocity = -_AngularSpeed;
            }
            else
            {
                mVelocity = 0.0f;
            }
            
            mRotation += mVelocity * Time.deltaTime;
            // Round rotation around 360
            mRotation %= 360;
        }

        transform.rotation = outQuatData;
        transform.position = outPosition;
        mPreviousPos = outPosition;
        transform.RotateAround(transform.position, transform.forward, mRotation);

    }

    public override void OnTriggerEnter(Collider c)
    {
        CycleController controller = c.transform.root.gameObject.GetComponent<CycleController>();
        // Only the player's cycle counts as a hit; it loses _BulletDamage health through the HUD.
        if (controller != null)
        {
            CycleGameManager.pInstance._HUDObject.SendMessage("UpdateHealth", -_BulletDamage);
            DestroySelf(true);
        }
    }
}
