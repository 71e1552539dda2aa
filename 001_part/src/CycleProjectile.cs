using UnityEngine;

/// <summary>
/// Shot that travels along a spline and rolls around it; mRotation is the roll in degrees and
/// mVelocity its angular velocity.
/// </summary>
public class CycleProjectile : SplineControl
{
    public float _AngularSpeed;

    [System.NonSerialized]
    public bool FlipDirOnBackward;

    protected Vector3 mPreviousPos;

    protected float mRotation;

    protected float mVelocity;

    public float pRotation
    {
        get { return mRotation; }
        set { mRotation = value; }
    }

    public void SetSpeed(float speed)
    {
        throw new System.NotImplementedException();
    }

    public void DestroySelf(bool explode)
    {
        throw new System.NotImplementedException();
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        throw new System.NotImplementedException();
    }
}
