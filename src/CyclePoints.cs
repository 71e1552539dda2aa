/*
 * Floating points text that turns with the player's cycle, rises along its own local up axis at
 * _Speed, and destroys itself after _LifeTime seconds.
 */
using UnityEngine;

public class CyclePoints : MonoBehaviour
{
    public float _Speed;

    public float _LifeTime = 1.0f;

    private float mDestroyTimer;

    private Transform mTransform;

    void Start()
    {
        mDestroyTimer = _LifeTime;
        mTransform = transform;
    }

    void Update()
    {
        mTransform.rotation = CycleGameManager.pInstance._CycleController.transform.rotation;

        mTransform.Translate(0, _Speed * Time.deltaTime, 0);

        mDestroyTimer -= Time.deltaTime;
        if (mDestroyTimer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
