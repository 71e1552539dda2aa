/*
 * Spins its object every frame by _Speed degrees per second on each axis, and stops while the game
 * is paused.
 */
using UnityEngine;

public class CycleObRotate : MonoBehaviour
{
    public Vector3 _Speed;

    private Transform mTransform;

    void Start()
    {
        mTransform = transform;
    }

    void Update()
    {
        if (!CycleGameManager.pInstance._Paused)
        {
            mTransform.Rotate(_Speed.x * Time.deltaTime, _Speed.y * Time.deltaTime, _Speed.z * Time.deltaTime);
        }
    }
}
