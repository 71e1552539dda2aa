/*
 * Serializable data for the cycle game's monsters: action entries, an XYZ offset, settings per
 * theme and difficulty, and the answer-holding arm. CycleMonsterArm is a small state machine
 * driven by its Update. Start places answer text and an answer image on the arm's end bone.
 * DisplayAnswer fills them in. BlowOff plays the BlownOff clip and hides the text. Update then
 * moves to GROW once that clip ends, and back to IDLE once Grow ends, showing the text again.
 */
using UnityEngine;
using System;

[Serializable]
public class CycleMonsterActionData
{
    public CycleMonsterActions _Action;
    public int _TimeDuration;
    public int _LevelDifficulty;
}

[Serializable]
public class CycleMonsterOffset
{
    public float X;
    public float Y;
    public float Z;
}

[Serializable]
public class CycleMonsterSettings
{
    public CycleThemes Theme;
    public CycleDifficultyMode DifficultyMode;
    public CycleMonsterType BossType;
    public string MonsterGeometry;
    public float AttackAccuracy;
    public CycleMinMax AttackInterval;
    public CycleMonsterOffset PositionOffset;

    public CycleMinMax ShotsPerFire;
    public CycleMonsterOffset ProjectileStartOffset;
    public float EscapeSpeed;

    public float MathDistanceOffset;
    public float RapidFireDistanceOffset;
}

[Serializable]
public class CycleMonsterArm
{
    public GameObject _Arm;
    public Collider _Collider;
    public Vector3 _AnswerOffset;
    public Vector3 _AnswerImageRotation;
    /// <summary>
    /// Start looks this path up under _Arm with Transform.Find, so it must name a bone in the arm's
    /// hierarchy or the answer objects cannot be placed.
    /// </summary>
    public string _ArmTransformPath = "Arm01_J/Arm02_J/Arm03_J/Arm04_J";

    /// <summary>
    /// These fields are filled at runtime by Start, DisplayAnswer and the state machine instead of
    /// coming from inspector data.
    /// </summary>
    [System.NonSerialized]
    public CycleMonsterArmState _State;

    [System.NonSerialized]
    public TextMesh _AnswerText;

    [System.NonSerialized]
    public GameObject _AnswerImage;

    [System.NonSerialized]
    public CmRK _RK;

    [System.NonSerialized]
    public bool _Correct;

    [System.NonSerialized]
    public bool _Clicked;

    public void Start(GameObject answerText, Vector3 answerScale, GameObject answerImage)
    {
        Transform bone = _Arm.transform.Find(_ArmTransformPath);

        GameObject go = (GameObject)GameObject.Instantiate(answerText, bone.position, Quaternion.identity);
        go.transform.parent = bone;
        go.transform.localScale = answerScale;
        // The text sits 0.1 units further along the bone's local z than the image, which is placed
        // at _AnswerOffset exactly.
        go.transform.localPosition = _AnswerOffset + new Vector3(0f, 0f, 0.1f);
        _AnswerText = go.GetComponent<TextMesh>();

        _AnswerImage = (GameObject)GameObject.Instantiate(answerImage, bone.position, Quaternion.identity);
        _AnswerImage.transform.parent = bone;
        _AnswerImage.transform.localScale = answerScale;
        _AnswerImage.transform.localPosition = _AnswerOffset;
        _AnswerImage.transform.localRotation = Quaternion.Euler(_AnswerImageRotation);

        // Each arm starts Idle at a random point in the clip, so arms created together do not play
        // in step.
        AnimationState state = _Arm.animation["Idle"];
        state.time = UnityEngine.Random.Range(0f, state.length);

        _Clicked = false;
    }

    public void Update()
    {
        switch (_State)
        {
            case CycleMonsterArmState.IDLE:
                {
                    if (CycleGameManager.pInstance._CycleController != null)
                    {
                        // While idle, the text copies the controller's rotation every frame;
                        // nothing happens if there is no controller yet.
                        _AnswerText.transform.rotation = CycleGameManager.pInstance._CycleController.transform.rotation;
                    }
                }
                break;

            case CycleMonsterArmState.BLOWNOFF:
                {
                    // ClampForever, set in BlowOff, keeps the clip's state running past its end,
                    // so normalizedTime climbs above 1 and this check is reached.
                    if (_Arm.animation["BlownOff"].normalizedTime > 1.0)
                    {
                        _State = CycleMonsterArmState.GROW;
                        _Arm.animation.CrossFade("Grow", 0.2f);
                        _Arm.animation["Grow"].wrapMode = WrapMode.ClampForever;
                    }
                }
                break;

            case CycleMonsterArmState.GROW:
                {
                    if (_Arm.animation["Grow"].normalizedTime > 1.0)
                    {
                        _State = CycleMonsterArmState.IDLE;
                        _Arm.animation.CrossFade("Idle", 0.2f);
                        // The text hidden by BlowOff reappears only once the arm has fully
                        // regrown.
                        _AnswerText.gameObject.active = true;
                    }
                }
                break;
        }
    }

    public void BlowOff()
    {
        _State = CycleMonsterArmState.BLOWNOFF;
        _Arm.animation.CrossFade("BlownOff", 0.2f);
        // Without ClampForever the clip would stop at its end and Update could miss the point
        // where normalizedTime passes 1.
        _Arm.animation["BlownOff"].wrapMode = WrapMode.ClampForever;
        _AnswerText.gameObject.active = false;
    }

    public void DisplayAnswer(string answer, Texture image, CmRK inRK, bool correct)
    {
        _RK = inRK;
        _Correct = correct;
        _AnswerText.text = answer;
        _AnswerText.renderer.enabled = true;

        // With no image, the texture is cleared and the image hidden; MakeAnswerTextDisabled
        // checks the texture before showing the image.
        if (_AnswerImage != null && image != null)
        {
            _AnswerImage.renderer.material.mainTexture = image;
            _AnswerImage.renderer.material.shader = Shader.Find("Transparent/Diffuse");
            _AnswerImage.renderer.enabled = image != null;
        }
        else
        {
            _AnswerImage.renderer.material.mainTexture = null;
            _AnswerImage.renderer.enabled = false;
        }
    }
    public void MakeAnswerTextDisabled(bool isDisabled)
    {
        _AnswerText.renderer.enabled = !isDisabled;
        // The text is always toggled, but the image is shown only if DisplayAnswer gave it a
        // texture.
        if (_AnswerImage.renderer.material.mainTexture != null)
        {
		    _AnswerImage.renderer.enabled = !isDisabled;
        }
    }
}
