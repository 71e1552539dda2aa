/*
 * Drives a boss enemy that rides the track spline ahead of the player's cycle and works through
 * its configured action list: it pulls in close for a math question, pushes far ahead to fire
 * projectiles, or escapes. Each frame, Update copies the player's roll, adjusts speed to hold a
 * target spline distance, runs a state machine (MOVE_TARGET, ANTICIPATE, ATTACK, GET_DAMAGE) and
 * advances animations. TransitToNextAction picks the next action and its target distance. When
 * that distance is reached, OnMovementEnd hands off to MATH or to firing. During MATH,
 * DisplayAnswers puts answers on the arms and CheckForAnswer resolves taps on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CycleMonster : SplineControl
{
    public CycleMonsterArm[] _Arms;

    public Vector3 _Offset;

    public GameObject _AnswerText;

    public Vector3 _AnswerScale;

    public GameObject _AnswerImage;

    public GameObject _CorrectExplosionParticle;

    public GameObject _IncorrectExplosionParticle;

    public AudioClip _ExplosionSound;

    public AudioClip _CorrectSound;

    public AudioClip _IncorrectSound;

    public Transform _Eye;

    public GameObject _PointText;

    public CycleMonsterType _Type;

    public CycleShooting _ShootingData;

    public CycleMonsterActionData[] _ActionSequense;

    /// <summary>
    /// Projectile speed magnitude; FireAt negates it so shots travel toward lower spline positions,
    /// back toward the player.
    /// </summary>
    private float _MAX_SPEED = 20;

    public float _PlayerDistance_Math = 3.0f;

    public float _PlayerDistance_RapidFire = 20.0f;

    public float _MoveSpeedMultiplier = 3.0f;

    public float _EscapeSpeed = 2.0f;

    public string[] _HitAnimLeft;

    public string[] _HitAnimRight;

    public string _IdleAnimName = "Idle";

    public string _ThrowAnimName = "Throw";

    public string _DefaultHitAnim = "Hit";

    public string _DefeatAnimName = "Defeat";

    public float _AttackAccuracy = 60.0f;

    public CycleMinMax _AttackInterval;

    public CycleMinMax _NumShotsPerFire;

    public float _AnticipationAfterAttackMax = 0.5f;

    public float _AnticipationAfterDamageMax = 0.2f;

    public float _DamageTimerMax = 0.8f;

    public float _MaxDeviation = 90.0f;

    public float _DeathAnimScalePercentage = 0.7f;

    public float _DeathAnimTranslateSpeed = 3.0f;

    public int _BigBossMovementDuration = 3;

    /// <summary>
    /// Factor applied to the current target speed when a forward approach begins, so the boss pulls
    /// ahead faster.
    /// </summary>
    public int _BigBossMovementSpeedMultiplier = 2;

    /// <summary>
    /// Spline distance ahead of the player that a forward (rapid fire) approach aims for.
    /// </summary>
    public int _BigBossMovementDist = 34;

    [NonSerialized]
    public float _Health = 100;

    [NonSerialized]
    public CycleMonsterState _State;

    /// <summary>
    /// Spline distance ahead of the player that a backward (math) approach aims for and then holds.
    /// </summary>
    private int mBigBossContentDist = 3;

    /// <summary>
    /// Copied from the player's cycle roll every frame, so the boss orbits the track in step with
    /// the player.
    /// </summary>
    private float mRotation;

    /// <summary>
    /// -1 means no action has started; TransitToNextAction increments before reading, so its first
    /// call selects entry 0.
    /// </summary>
    private int mCurrentActionIndex = -1;

    /// <summary>
    /// Countdown to the next volley while in ATTACK.
    /// </summary>
    private float mExecutionTimer;

    /// <summary>
    /// Countdown before GET_DAMAGE or ANTICIPATE may move on.
    /// </summary>
    private float mDicisionTimer;

    private GameObject mTarget;

    private GameObject mCurrentBullet;

    private CycleMonsterActions mCurrentAction;

    /// <summary>
    /// When true, Update steers mTargetSpeed so the boss holds mDistanceFromPlayer.
    /// </summary>
    private bool mKeepDistance;

    /// <summary>
    /// Desired spline distance of the boss in front of the player; positive means ahead.
    /// </summary>
    private float mDistanceFromPlayer;

    /// <summary>
    /// Copied into Speed every frame after the distance-holding logic, so changes here take effect
    /// on the next Update.
    /// </summary>
    private float mTargetSpeed;

    private float mCycleToMonsterInitDist = -1f;

    private MonsterAnimType mCurAnimType;
    /// <summary>
    /// Saved when the defeat animation starts; the scale is the starting point for the shrink lerp
    /// in Update.
    /// </summary>
    private float mMonsterOrgTargetSpeed;
    private Vector3 mMonsterOrgScale = new Vector3(0, 0, 0);

    private bool mMonsterStartDefeatEffect;
    /// <summary>
    /// Chooses between the left and right hit animation sets.
    /// </summary>
    private bool mIsLeftArmBlown = true;

    /// <summary>
    /// Projectiles this boss fired, kept so they can be destroyed at once; entries already
    /// destroyed elsewhere stay in the list and are skipped.
    /// </summary>
    private List<GameObject> mListOfMonsterFiredObjs = new List<GameObject>();

    /// <summary>
    /// Direction of the current approach; it decides which side of the distance check ends
    /// MOVE_TARGET.
    /// </summary>
    private BigBossMovements mInCurMovement;
    /// <summary>
    /// Only one level is kept, so two SetTargetSpeed calls in a row lose the first saved speed.
    /// </summary>
    private float mPrevTargetSpeed = -1f;

    public override void Start()
    {
        base.Start();

        for (int i = 0; i < _Arms.Length; i++)
        {
            // Every arm receives the same answer text and image prefabs and the same scale.
            _Arms[i].Start(_AnswerText, _AnswerScale, _AnswerImage);
        }
    }

    public override void SetPosOnSpline(float p)
    {
        // Past the end of the current spline, the overflow carries onto track 1's spline; e.g.
        // length 100 and p 103 becomes 3 on track 1.
        if (p >= mSpline.mLinearLength)
        {
            p -= mSpline.mLinearLength;
            CycleTrack cycleTrack = CycleGameManager.pInstance.
                                          _TrackList[1].GetComponent<CycleTrack>();
            SetSpline(cycleTrack.mSpline);
        }

        base.SetPosOnSpline(p);
        // Rotating before translating makes _Offset apply in the rolled local frame, so the offset
        // turns with the player's roll.
        transform.RotateAround(transform.position, transform.forward, mRotation);
        transform.Translate(_Offset);
    }

    public override void Update()
    {
        // Nothing runs until a spline is assigned or while the game is paused; AI timers are
        // frozen too.
        if (mSpline == null || CycleGameManager.pInstance._Paused)
        {
            return;
        }

        //Manages the defeat spin animation
        if ((mMonsterStartDefeatEffect == true) && (animation[_DefeatAnimName].normalizedTime > 0f))
        {
            // Progress is clamped to 1 so scale and speed stop changing once the clip ends.
            // Example with percentage 0.7 and translate speed 3 at progress 0.5: scale becomes
            // 0.85 of the original, and Speed becomes 1.5 × player speed × 3. This Speed is in
            // effect for base.Update, and Speed is overwritten with mTargetSpeed later in the
            // frame.
            float animPercent = animation[_DefeatAnimName].normalizedTime;
            animPercent = (animPercent > 1f) ? 1f : animPercent;
            Vector3 outScale = Vector3.Lerp(mMonsterOrgScale, mMonsterOrgScale * _DeathAnimScalePercentage, animPercent);
            transform.localScale = outScale;
            Speed = (1 + animPercent) * CycleGameManager.pInstance._CycleController.Speed * _DeathAnimTranslateSpeed;
        }

        mRotation = CycleGameManager.pInstance._CycleController.pRotation;
        
        base.Update();
        
        // In math content mode, move to a stationary spline position
        if (Speed == 0)
        {
            // Re-applying the current position while stopped keeps the roll and offset following
            // the player even though the boss isn't moving.
            SetPosOnSpline(CurrentPos);
        }

        // Move arms
        foreach (CycleMonsterArm arm in _Arms)
        {
            arm.Update();
        }

        // AI
        mExecutionTimer -= Time.deltaTime;
        mDicisionTimer -= Time.deltaTime;

        // Distance holding is skipped during MOVE_TARGET, because the switch below finishes the
        // approach, and during ESCAPE, which runs at a fixed speed.
        if (mKeepDistance && _State != CycleMonsterState.MOVE_TARGET && mCurrentAction != CycleMonsterActions.ESCAPE)
        {
            float d = DistanceBwTwoSplinePos(CycleGameManager.pInstance._CycleController.mSpline,
                CycleGameManager.pInstance._CycleController.CurrentPos, this.mSpline, this.CurrentPos);

            //Adjust the speed for monster to match as required
            if (d + 0.5f < mDistanceFromPlayer)
            {
                mTargetSpeed = CycleGameManager.pInstance._CycleController.Speed * _MoveSpeedMultiplier;
            }
            else if (d - 0.5f > mDistanceFromPlayer)
            {
                mTargetSpeed = 0;
            }
            else if (Mathf.Abs(d - mDistanceFromPlayer) > 0.15f)
            {
                mTargetSpeed = CycleGameManager.pInstance._CycleController.Speed;
                float dis = mDistanceFromPlayer - d;
                MoveOnSpline(dis);
            }
        }

        Speed = mTargetSpeed;

        switch (_State)
        {
            case CycleMonsterState.IDLE:
                break;
            case CycleMonsterState.MATH:
                break;
            case CycleMonsterState.GET_DAMAGE:
                if (mDicisionTimer <= 0)
                {
                    SwitchState(CycleMonsterState.ANTICIPATE);
                }
                break;
            case CycleMonsterState.ANTICIPATE:
                if (mDicisionTimer <= 0 &&
                    CycleGameManager.pInstance.CurrentState != CycleGameState.DEATH_SPIN &&
                    CycleGameManager.pInstance.CurrentState != CycleGameState.DEAD &&
                    CycleGameManager.pInstance.CurrentState != CycleGameState.GAME_OVER &&
                    CycleGameManager.pInstance.pRapidFireInfoActive == false)
                {
                    SwitchState(CycleMonsterState.ATTACK);
                }
                break;
            case CycleMonsterState.ATTACK:
                if (mExecutionTimer <= 0 && mTarget != null)
                {
                    // The integer form of Random.Range excludes its maximum, so the count is from
                    // _Min up to _Max - 1 unless the two are equal.
                    int shotsPerFire = UnityEngine.Random.Range(_NumShotsPerFire._Min, _NumShotsPerFire._Max);
                    for (int i = 0; i < shotsPerFire; i++)
                    {
                        float targetRotation = mTarget.GetComponent<CycleController>().pRotation;

                        // Deviation is built in steps. The floor is 100 - accuracy, raised at
                        // random up to _MaxDeviation. A value between 0 and that is picked, scaled
                        // by _MaxDeviation/100, clamped and given a random sign. Example with
                        // accuracy 60 and max 90: precision falls between 40 and 90, say 60;
                        // projDev 30 becomes 27 degrees, then ±27.
                        float precision = 100 - _AttackAccuracy;

                        precision = UnityEngine.Random.Range(precision, _MaxDeviation);

                        float projDev = UnityEngine.Random.Range(0f, precision);

                        projDev = (projDev * _MaxDeviation) / 100;

                        if (projDev > _MaxDeviation)
                        {
                            projDev = _MaxDeviation;
                        }
                        projDev *= (UnityEngine.Random.Range(0, 100) % 2 == 0) ? 1 : -1;

                        targetRotation += projDev;
                        
                        int residualAngle = UnityEngine.Random.Range(0, 1);

                        //Play Monster Attack Anim
                        PlayAnim(MonsterAnimType.THROW, WrapMode.ClampForever);
                        
                        FireAt(targetRotation, mSpline, mCurrentBullet);
                    }
                    // The interval is re-rolled only after a volley, so the first volley waits for
                    // the timer set by SwitchState.
                    mExecutionTimer = UnityEngine.Random.Range(_AttackInterval._Min, _AttackInterval._Max);

                }
                break;
            // A forward approach ends once the boss is at or beyond the target distance; a
            // backward one ends once it is at or within it. In both cases MoveOnSpline takes back
            // the overshoot, e.g. target 34 and d1 35 moves -1.
            case CycleMonsterState.MOVE_TARGET:

                // Calculate distance to track spline target from latest player position on track
                float d1 = DistanceBwTwoSplinePos(CycleGameManager.pInstance._CycleController.mSpline, 
                CycleGameManager.pInstance._CycleController.CurrentPos, mSpline, this.CurrentPos);
                
                if (mInCurMovement == BigBossMovements.MOVE_FORWARD)
                {
                    if (d1 >= mDistanceFromPlayer)
                    {
                        float dis = mDistanceFromPlayer - d1;
                        MoveOnSpline(dis);
                        OnMovementEnd();
                    }
                }
                else
                {
                    if (d1 <= mDistanceFromPlayer)
                    {
                        float dis = mDistanceFromPlayer - d1;
                        MoveOnSpline(dis);
                        float d2 = DistanceBwTwoSplinePos(CycleGameManager.pInstance._CycleController.mSpline,
                        CycleGameManager.pInstance._CycleController.CurrentPos, this.mSpline, this.CurrentPos);
                        OnMovementEnd();
                    }
                }
                break;
        } // switch

        // Stays NONE until PlayAnim first runs, so no animation bookkeeping happens before that.
        if (mCurAnimType != MonsterAnimType.NONE)
        {
            UpdateAnimState();
        }
    } // Update

    /// <summary>
    /// Called when MOVE_TARGET reaches its distance. MATH and RAPID_FIRE switch distance holding
    /// back on. Math clears the boss's shots before the question. Rapid fire waits in ANTICIPATE
    /// while the rapid-fire info is shown, otherwise it attacks at once. Target speed resets to the
    /// player's speed for every action.
    /// </summary>
    void OnMovementEnd()
    {
        mKeepDistance = false;
        switch (mCurrentAction)
        {
            case CycleMonsterActions.MATH:
                mKeepDistance = true;
                RemoveAllBossFiredBullets();
                SwitchState(CycleMonsterState.MATH);
                break;
            case CycleMonsterActions.RAPID_FIRE:
                mKeepDistance = true;
                if (CycleGameManager.pInstance.pRapidFireInfoActive == true)
                {
                    SwitchState(CycleMonsterState.ANTICIPATE);
                }
                else
                {
                    SwitchState(CycleMonsterState.ATTACK);
                }
                
                break;
            case CycleMonsterActions.ESCAPE:
                break;
            default:
                break;
        }

        mTargetSpeed = CycleGameManager.pInstance._CycleController.Speed;
    }

    public void StopFire()
    {
        // Has an effect only while attacking; in other states both the shots and the state are
        // left alone.
        if (_State == CycleMonsterState.ATTACK)
        {
            SwitchState(CycleMonsterState.ANTICIPATE);
            RemoveAllBossFiredBullets();
        }
    }

    private void RemoveAllBossFiredBullets()
    {
        foreach (GameObject obj in mListOfMonsterFiredObjs)
        {
            // Unity's equality check treats destroyed objects as null, so shots already removed
            // are skipped.
            if (obj != null)
            {
                CycleMonsterProjectile proj = obj.GetComponent<CycleMonsterProjectile>();
                proj.DestroySelf(true);
            }
        }

        mListOfMonsterFiredObjs.Clear();
    }

    /// <summary>
    /// Entry actions run only on a real change, so re-entering the same state never resets its
    /// timers. _State still holds the old state until the final assignment; ANTICIPATE relies on
    /// this.
    /// </summary>
    public void SwitchState(CycleMonsterState state)
    {
        if (_State != state)
        {
            switch (state)
            {
                case CycleMonsterState.IDLE:
                    break;
                case CycleMonsterState.MATH:
                    // The question is started here only for math actions after the first entry in
                    // the sequence.
                    if (IsCurActionOtherThanFirstMath())
                    {
                        CycleGameManager.pInstance.StartContentQuick();
                    }
                    break;
                case CycleMonsterState.GET_DAMAGE:
                    // Taking damage blows off every arm that is still idle.
                    foreach (CycleMonsterArm arm in _Arms)
                    {
                        if (arm._State == CycleMonsterArmState.IDLE)
                        {
                            arm.BlowOff();
                        }
                    }
                    mDicisionTimer = _DamageTimerMax;
                    break;
                case CycleMonsterState.ANTICIPATE:
                    if (_State == CycleMonsterState.ATTACK)
                    {
                        // The previous state picks the wait. For example, after an attack with max
                        // 0.5 it lasts 0.25–0.5 s; otherwise the damage range is used.
                        mDicisionTimer = UnityEngine.Random.Range(_AnticipationAfterAttackMax / 2, _AnticipationAfterAttackMax);
                    }
                    else
                    {
                        mDicisionTimer = UnityEngine.Random.Range(_AnticipationAfterDamageMax / 2, _AnticipationAfterDamageMax);
                    }
                    break;
                case CycleMonsterState.ATTACK:
                    mExecutionTimer = UnityEngine.Random.Range(_AttackInterval._Min, _AttackInterval._Max);
                    break;
                case CycleMonsterState.MOVE_TARGET:
                    break;
            }
            _State = state;
        }
    }

    public void SetTargetSpeed(float speed)
    {
        // Saves the old value for a later RestoreTargetSpeed.
        mPrevTargetSpeed = mTargetSpeed;
        mTargetSpeed = speed;
    }

    public void RestoreTargetSpeed()
    {
        mTargetSpeed = mPrevTargetSpeed;
    }

    public CycleMonsterActions getCurrentAction()
    {
        // Returns NONE before the first transition and after the index runs past the sequence.
        CycleMonsterActions retVal = CycleMonsterActions.NONE;
        //If current action is valid
        if ((mCurrentActionIndex != -1) && (mCurrentActionIndex < (_ActionSequense.Length)) )
        {
            retVal = _ActionSequense[mCurrentActionIndex]._Action;
        }
        return retVal;
    }

    public int getCurrentActionTimer()
    {
        // Gives the duration of the current entry, or 0 before the first transition.
        int retTimer = 0;
        //If current action is valid 
        if (mCurrentActionIndex != -1)
        {
            retTimer = _ActionSequense[mCurrentActionIndex]._TimeDuration;
        }
        return retTimer;
    }

    public void TransitToNextAction()
    {
        // Each call moves one entry forward; the index keeps climbing even past the end. Math
        // starts a backward approach to the close content distance with speed 0 so the player
        // catches up. Rapid fire starts a forward approach at multiplied speed. Escape runs at
        // _EscapeSpeed without distance holding. Past the end, the action becomes NONE and the
        // state is untouched.
        if (_ActionSequense != null)
        {
            ++mCurrentActionIndex;
            //If valid action index
            if (_ActionSequense.Length > mCurrentActionIndex)
            {
                CycleMonsterActions nextMonsterAction = _ActionSequense[mCurrentActionIndex]._Action;
                mCurrentAction = nextMonsterAction;
                switch (nextMonsterAction)
                {
                    case CycleMonsterActions.IDLE:
                        SwitchState(CycleMonsterState.IDLE);
                        mKeepDistance = false;
                        break;
                    case CycleMonsterActions.MATH:
                        UpdateDistanceFromPlayer(BigBossMovements.MOVE_BACKWARD);
                        SwitchState(CycleMonsterState.MOVE_TARGET);
                        break;
                    case CycleMonsterActions.RAPID_FIRE:
                        UpdateDistanceFromPlayer(BigBossMovements.MOVE_FORWARD);
                        SwitchState(CycleMonsterState.MOVE_TARGET);
                        break;
                    case CycleMonsterActions.ESCAPE:
                        mKeepDistance = false;
                        mTargetSpeed = _EscapeSpeed;
                        SwitchState(CycleMonsterState.ESCAPE);
                        break;
                }
            }
            else
            {
                mCurrentAction = CycleMonsterActions.NONE;
            }
        }
    }
    
    public void UpdateDistanceFromPlayer(BigBossMovements inCurMovement)
    {
        // Forward multiplies whatever target speed is current; e.g. 10 × 2 = 20 toward distance
        // 34. Backward stops the boss so the player closes to the content distance.
        if (inCurMovement == BigBossMovements.MOVE_FORWARD)
        {
            mTargetSpeed *= _BigBossMovementSpeedMultiplier;
            mDistanceFromPlayer = _BigBossMovementDist;
        }
        else if (inCurMovement == BigBossMovements.MOVE_BACKWARD)
        {
            mDistanceFromPlayer = mBigBossContentDist;
            mTargetSpeed = 0;
        }
        mInCurMovement = inCurMovement;
    }

    // Take damage
    public void TakeDamage(float damage)
    {
        // Damage is ignored during MATH.
        if (_State != CycleMonsterState.MATH)
            _Health -= damage;
    }

    public void SetTartget(GameObject target)
    {
        mTarget = target;
    }

    #region // Firing
    public void FireAt(float targetRotation, Spline spline, GameObject bullet)
    {
        // The shot starts at the boss's roll and spline position, minus the configured start
        // offset along z. It moves back along mSpline and steers toward targetRotation.
        GameObject projectile = PrProjectileManager.FireAProjectile(
            this.gameObject, Vector3.zero, _ShootingData._Projectile);
        // Need to add fired objects to list.
        mListOfMonsterFiredObjs.Add(projectile);
        CycleMonsterProjectile proj = projectile.GetComponent<CycleMonsterProjectile>();
        proj.pRotation = mRotation;
        proj.SetSpeed(-_MAX_SPEED);
        proj.FlipDirOnBackward = false;
        proj.SetSpline(mSpline);
        proj.SetPosOnSpline(CurrentPos - _ShootingData._ProjectileStartOffset.z);
        proj.SetRotationTarget(targetRotation);
        
               
        CycleTrack track = CycleGameManager.pInstance._TrackList[0];
        if (track._BossThrowProjectilesSnd != null)
        {
            SnChannel.Play(track._BossThrowProjectilesSnd, true);
        }

    }
    #endregion

    #region // Disaplaying answers
    public void DisplayAnswers(List<CmAnswerItem> answers, float time, AssetBundle bundle)
    {
        List<CmAnswerItem> wrongAnswers = new List<CmAnswerItem>();
        // The copy has the same order as answers, so RemoveAt(i) below removes exactly the correct
        // item.
        foreach (CmAnswerItem answer in answers)
        {
            wrongAnswers.Add(answer);
        }

        int correctIndex = -1;
        for (int i = 0; i < answers.Count; ++i)
        {
            if (answers[i].pbCorrect)
            {
                correctIndex = i;
                wrongAnswers.RemoveAt(i);
                break;
            }
        }

        UtUtilities.Shuffle<CmAnswerItem>(wrongAnswers);

        // Randomly choose one of the monster's arm to display the correct answer.
        int armIndex = -1;
        // Draws again until an arm that isn't clicked comes up. It expects at least one such arm
        // and a correct item in answers.
        do
        {
            armIndex = UnityEngine.Random.Range(0, _Arms.Length);
        } while (_Arms[armIndex]._Clicked == true);

        // Fill the rest of the arms with wrong choices
        int wrongIndex = 0;
        for (int i = 0; i < _Arms.Length; i++)
        {
            if (i == armIndex)
            {
                continue;
            }

            int wrongAnswerIndex = wrongIndex;

            // When there are more arms than wrong answers, the extra arms reuse a random wrong
            // one. For example, 4 arms and 2 wrong answers give wrong 0, wrong 1, then a random
            // pick.
            if (wrongAnswerIndex >= wrongAnswers.Count())
            {
                wrongAnswerIndex = UnityEngine.Random.Range(0, wrongAnswers.Count());
            }
            UpdateArm(ref wrongAnswers, wrongAnswerIndex, i, bundle);
            ++wrongIndex;
        }

        UpdateArm(ref answers, correctIndex, armIndex, bundle);

    }

    /// <summary>
    /// Text pieces are joined with single spaces. A "128x128" image is loaded from the bundle when
    /// both exist. Display resets the arm's clicked flag so it can be tapped again.
    /// </summary>
    private void UpdateArm(ref List<CmAnswerItem> answers, int indexAns, int armIndex, AssetBundle bundle)
    {
        bool isCorrect = answers[indexAns].pbCorrect;
        CmRK rk = answers[indexAns].pRK;
        string text = string.Empty;
        Texture backgroundTexture = null;
        
        if (answers[indexAns].pText != null && answers[indexAns].pText.Count > 0)
        {
            text = answers[indexAns].pText[0];
            for (int i = 1; i < answers[indexAns].pText.Count; i++)
            {
                text = text + " " + answers[indexAns].pText[i];
            }
        }

        if (answers[indexAns].pImage != null && bundle != null && answers[indexAns].pImage.ContainsKey("128x128"))
        {
            string imageName = answers[indexAns].pImage["128x128"];
            backgroundTexture = (Texture)bundle.Load(imageName);
        }

        
        _Arms[armIndex].DisplayAnswer(text, backgroundTexture, rk, isCorrect);

        _Arms[armIndex]._Clicked = false;
    }
    #endregion

    #region // Interactions
    public CycleMonsterArm CheckForAnswer(Vector2 position)
    {
        // A ray from the player camera through the screen point picks the first collider hit. Only
        // an idle arm whose collider matches responds.
        Ray ray = CycleGameManager.pInstance._CycleController._Camera.camera.ScreenPointToRay(position);
        RaycastHit rayHit;

        if (Physics.Raycast(ray, out rayHit, Mathf.Infinity))
        {
            foreach (CycleMonsterArm arm in _Arms)
            {
                if (rayHit.collider == arm._Collider &&
                    arm._State == CycleMonsterArmState.IDLE)
                {
                    arm.BlowOff();
                    
                    // An arm without an RK plays just the explosion sound. It breaks out to return
                    // null and is not marked as clicked.
                    if (arm._RK == null)
                    {
                        if (_ExplosionSound != null)
                        {
                            SnChannel.Play(_ExplosionSound, true);
                        }
                        break;
                    }
                    
                    if (arm._Correct)
                    {
                        UnityEngine.Object.Instantiate(_CorrectExplosionParticle, transform.position, Quaternion.identity);
                        if (_CorrectSound != null)
                        {
                            SnChannel.Play(_CorrectSound, "SFX_Pool", true);
                        }
                        
                        // The arm's name decides which side's hit animation plays.
                        if (arm._Arm.name.Contains("TargetL"))
                        {
                            mIsLeftArmBlown = true;
                        }
                        else
                        {
                            mIsLeftArmBlown = false;
                        }


                        PlayAnim(MonsterAnimType.HIT, WrapMode.ClampForever);
                    }
                    else
                    {
                        UnityEngine.Object.Instantiate(_IncorrectExplosionParticle, transform.position, Quaternion.identity);
                        if (_IncorrectSound != null)
                        {
                            SnChannel.Play(_IncorrectSound, "SFX_Pool", true);
                        }
                    }
                    
                    arm._Clicked = true;

                    // Each resolved tap turns the eye by another 10 degrees.
                    _Eye.Rotate(10, 0, 0);

                    return arm;
                }
            }
        }

        return null;
    }

    public void AwardCorrectAnswerPoints(CycleMonsterArm arm, int pointMultiplier)
    {
        // Base points come from the lesson table for the current content level. The HUD and the
        // pop-up both get base × multiplier; e.g. 10 × 2 shows "+20".
        int pointsAwarded = CmLessonData.pLessonTable.GetValue<int>(
            CmLessonData.pLessonTable.GetFieldIndex("tfPointsAwarded"),
            CmLessonData.pContentLevel);
        CycleGameManager.pInstance._HUDObject.SendMessage("AddScore", pointsAwarded * pointMultiplier);

        if (_PointText != null)
        {
            GameObject pointText = (GameObject)UnityEngine.Object.Instantiate(_PointText, arm._AnswerText.transform.position, Quaternion.identity);
            pointText.GetComponent<TextMesh>().text = "+" + pointsAwarded * pointMultiplier;
            pointText.transform.parent = transform;
        }
    }
    #endregion

    #region //Collision Handling
    /// <summary>
    /// A player projectile that hits the boss is always destroyed, but only an ATTACK is
    /// interrupted into GET_DAMAGE.
    /// </summary>
    public void OnTriggerEnter(Collider c)
    {
        CycleProjectile projectile = c.transform.root.gameObject.GetComponent<CycleProjectile>();
        if (projectile != null)
        {
            if (_State == CycleMonsterState.ATTACK)
            {
                SwitchState(CycleMonsterState.GET_DAMAGE);
            }
            projectile.DestroySelf(true);
        }
    }

    #endregion

    public bool IsInMathAction()
    {
        if (mCurrentAction == CycleMonsterActions.MATH)
        {
            return true;
        }
        return false;
    }

    public bool PlayAnim(MonsterAnimType inAnimType, WrapMode inWrapMode)
    {
        // The type is recorded even when the clip is missing and false is returned.
        mCurAnimType = inAnimType;
        string strAnimName = GetAnimNameOfType(mCurAnimType);
        
        if (animation.GetClip(strAnimName) != null)
        {
            if (mCurAnimType == MonsterAnimType.HIT)
            {
                // Stopping first lets a repeated hit restart instead of continuing the running
                // clip.
                if (animation.IsPlaying(strAnimName))
                {
                    animation.Stop();
                }
            }
            else if (mCurAnimType == MonsterAnimType.DEFEAT)
            {
                // Defeat saves speed and scale for the shrink effect in Update and ends distance
                // holding.
                mMonsterOrgTargetSpeed = mTargetSpeed;
                mMonsterOrgScale = transform.localScale;
                mMonsterStartDefeatEffect = true;
                mKeepDistance = false;

                CycleTrack track = CycleGameManager.pInstance._TrackList[0];
                if (track._BossFallAwayAfterMathSnd != null)
                {
                    SnChannel.Play(track._BossFallAwayAfterMathSnd, true);
                }
            }
            animation.CrossFade(strAnimName, 0.2f);
            animation[strAnimName].wrapMode = inWrapMode;
            return true;
        }

        return false;
    }

    public void UpdateAnimState()
    {
        string strAnimName = GetAnimNameOfType(mCurAnimType);
        
        // Once the clip's normalized time passes 1, a finished defeat reports game over, and every
        // type then falls back to a looping idle.
        if (animation[strAnimName] != null && animation[strAnimName].normalizedTime > 1.0f)
        {
            switch (mCurAnimType)
            {
                case MonsterAnimType.DEFEAT:
                    CycleGameManager.pInstance.ProcessGameOver(true);
                    break;
            }

            PlayAnim(MonsterAnimType.IDLE, WrapMode.Loop);
        }
    }

    private string GetAnimNameOfType(MonsterAnimType inAnimType)
    {   
        string retName = string.Empty;

        // The name is chosen from mCurAnimType.
        switch (mCurAnimType)
        {
            case MonsterAnimType.IDLE:
                retName = _IdleAnimName;
                break;
            case MonsterAnimType.HIT:
                // A random variant comes from the blown arm's side. The right set is used if the
                // left one is empty. _DefaultHitAnim is used when nothing was chosen or the chosen
                // clip is missing.
                if (mIsLeftArmBlown == true && _HitAnimLeft != null && _HitAnimLeft.Length > 0)
                {
                    retName = _HitAnimLeft[UnityEngine.Random.Range(0, _HitAnimLeft.Length)];
                }
                else if (_HitAnimRight != null && _HitAnimRight.Length > 0)
                {
                    retName = _HitAnimRight[UnityEngine.Random.Range(0, _HitAnimRight.Length)];
                }
                if ((retName == string.Empty) || (animation != null && animation.GetClip(retName) == null) )
                {
                    retName = _DefaultHitAnim;
                }

                break;
            case MonsterAnimType.THROW:
                retName = _ThrowAnimName;
                break;
            case MonsterAnimType.DEFEAT:
                retName = _DefeatAnimName;
                break;
        }

        if (retName.Length > 0)
        {
            return retName;
        }

        UtDebug.LogError("anim name not found");
        return string.Empty;
    }

    public bool IsCurActionEscape()
    {
        // Checks the index position only, not the action stored at that entry.
        if (mCurrentActionIndex == 4)
        {
            return true;
        }
        return false;
    }

    public bool IsCurActionOtherThanFirstMath()
    {
        // True for every action after the first entry.
        if (mCurrentActionIndex > 0)
        {
            return true;
        }
        return false;
    }

    public void HideAnsTextsOnAllArms(bool hide)
    {
        for (int i = 0; i < _Arms.Length; ++i)
        {
            _Arms[i].MakeAnswerTextDisabled(hide);
        }
    }

    private float DistanceBwTwoSplinePos(Spline srcSpline, float srcPoint, Spline dstSpline, float dstPoint)
    {
        float retRemainingDist = 0f;
        if (dstSpline == srcSpline)
        {
            // On the same spline this is a plain difference. Otherwise dst is taken to be on the
            // spline after src. Example: src length 100 at 95, dst at 3 gives 8.
            retRemainingDist = dstPoint - srcPoint;
        }
        else
        {
            retRemainingDist = srcSpline.mLinearLength - srcPoint + dstPoint;
        }
        
        return retRemainingDist;
    }

    public void ApplyCurrentSettings(CycleMonsterSettings inSettings)
    {
        // A null settings object leaves every current value in place.
        if (null != inSettings)
        {
            _AttackAccuracy = inSettings.AttackAccuracy;
            _AttackInterval = inSettings.AttackInterval;
            _Offset = new Vector3(inSettings.PositionOffset.X, inSettings.PositionOffset.Y, inSettings.PositionOffset.Z);
            _NumShotsPerFire = inSettings.ShotsPerFire;

            _ShootingData._ProjectileStartOffset = new Vector3(
                inSettings.ProjectileStartOffset.X, inSettings.ProjectileStartOffset.Y, inSettings.ProjectileStartOffset.Z);

            _EscapeSpeed = inSettings.EscapeSpeed;

            _PlayerDistance_Math = inSettings.MathDistanceOffset;
            
            _PlayerDistance_RapidFire = inSettings.RapidFireDistanceOffset;
            
        }
    }
}
//End of CycleMonster Class
