using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shot that travels along a spline and rolls around it; mRotation is the roll in degrees and
/// mVelocity its angular velocity. Past the end of its track piece it goes on along the next one;
/// it lasts _LifeTime seconds of play.
/// </summary>
public class CycleProjectile : SplineControl
{
    public float _AngularSpeed;

    public float _LifeTime = 3.0f;

    // Made where the projectile ends when it explodes.
    public GameObject _Explosion;

    [System.NonSerialized]
    public bool FlipDirOnBackward = true;

    protected Vector3 mPreviousPos;

    protected float mRotation;

    protected float mVelocity;

    private float mAge;

    private bool mRemoved;

    public float pRotation
    {
        get { return mRotation; }
        set { mRotation = value; }
    }

    public override void Update()
    {
        if (CycleGameManager.pInstance._Paused)
        {
            return;
        }

        base.Update();

        mAge += Time.deltaTime;
        if (mAge > _LifeTime)
        {
            DestroySelf(false);
        }
    }

    public override void SetPosOnSpline(float p)
    {
        if (p > mSpline.mLinearLength)
        {
            Spline next = NextSpline();
            if (next == null)
            {
                DestroySelf(false);
                return;
            }
            p -= mSpline.mLinearLength;
            SetSpline(next);
        }
        else if (p < 0)
        {
            DestroySelf(false);
            return;
        }

        base.SetPosOnSpline(p);
        transform.RotateAround(transform.position, transform.forward, mRotation);
        // Facing the way it moves.
        if (Speed < 0 && FlipDirOnBackward)
        {
            transform.Rotate(0, 180, 0);
        }
        mPreviousPos = transform.position;
    }

    // The spline of the track piece after the one this projectile is on, or null.
    Spline NextSpline()
    {
        List<CycleTrack> tracks = CycleGameManager.pInstance._TrackList;
        for (int i = 0; i < tracks.Count - 1; i++)
        {
            if (tracks[i].mSpline == mSpline)
            {
                return tracks[i + 1].mSpline;
            }
        }
        return null;
    }

    public void SetSpeed(float speed)
    {
        Speed = speed;
    }

    public void DestroySelf(bool explode)
    {
        if (mRemoved)
        {
            return;
        }
        mRemoved = true;

        if (explode && _Explosion != null)
        {
            Instantiate(_Explosion, transform.position, transform.rotation);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// A hit child obstacle loses a hit point; at none left it is destroyed and scores its points.
    /// The projectile is used up.
    /// </summary>
    public virtual void OnTriggerEnter(Collider c)
    {
        CycleObstacle obstacle = c.transform.root.GetComponent<CycleObstacle>();
        if (mRemoved || obstacle == null || !c.gameObject.active)
        {
            return;
        }

        Transform part = obstacle.FindObstacle(c.transform);
        if (part != null && obstacle.TakeHit(part) <= 0)
        {
            obstacle.DestroyObstacle(part, obstacle._Points);
        }
        DestroySelf(true);
    }
}
