/*
 * Plays a camera intro along a spline attached to the camera, then hands the camera over to the
 * cycle controller. Awake stores the camera's starting pose. Reset restores that pose and parks
 * the spline at its start with zero speed, and StartIntro sets it moving. Update then attaches the
 * avatar partway along the spline, reparents the camera when the spline ends, and tweens it to the
 * controller's camera offset before disabling itself.
 */
using UnityEngine;

public class CycleIntro : MonoBehaviour 
{
    public Transform _Camera;
    public float _Speed;

    Vector3 mPosition;
    Quaternion mRotation;
    SplineControl mIntroSpline;
    bool mAvatarAttached = false;
    bool mTweenCamera = false;
    float mTweenTime = 0f;
    Vector3 mTweenStartPos;

	// Use this for initialization
	public void Awake () 
    {
        mIntroSpline = _Camera.GetComponent<SplineControl>();
        mPosition = _Camera.position;
        mRotation = _Camera.rotation;
	}

    public void Reset()
    {
        // Update disables the component when the tween finishes, so a replay has to switch it back
        // on here.
        enabled = true;

        _Camera.parent = null;
        _Camera.position = mPosition;
        _Camera.rotation = mRotation;
        mIntroSpline.enabled = true;
        mAvatarAttached = false;

        mTweenTime = 0;
        mTweenCamera = false;

        mIntroSpline.Speed = 0;
        mIntroSpline.CurrentPos = 0;
        mIntroSpline.mEndReached = false;
    }
    public void StartIntro()
    {
        mIntroSpline.Speed = _Speed;
    }

	// Update is called once per frame
	public void Update () 
    {
        // The flag makes the attach, speed and unpause steps run once per intro, at the first
        // frame past 22.5.
        if (!mAvatarAttached)
        {
            if (mIntroSpline.CurrentPos > 22.5f)
            {
                mAvatarAttached = true;
                CycleGameManager.pInstance._CycleController.AttachAvatar();
                CycleGameManager.pInstance._CycleController.Speed = 15f;
                CycleGameManager.pInstance.PauseGame(false);
            }
        }
        
        // The end flag stays set, so the tween start is captured only when the tween begins.
        if (mIntroSpline.mEndReached && !mTweenCamera)
        {
            _Camera.parent = CycleGameManager.pInstance._CycleController.transform;
            CycleGameManager.pInstance._CycleController._Camera = _Camera;

            mIntroSpline.enabled = false;
            mTweenCamera = true;

            // Captured after reparenting, so this is the camera's position relative to the
            // controller, which is the space the offset is in.
            mTweenStartPos = _Camera.localPosition;
        }

        if (mTweenCamera)
        {
            mTweenTime += Time.deltaTime;
            // The factor of 0.4 makes t reach 1 at 2.5 seconds, when the tween stops; at 1.25
            // seconds the camera is halfway there.
            _Camera.localPosition = Vector3.Lerp(mTweenStartPos, CycleGameManager.pInstance._CycleController._CameraOffset, mTweenTime * 0.4f);
            if (mTweenTime >= 2.5f)
            {
                mTweenCamera = false;
                enabled = false;
            }
        }
    }
}
