using System;
using UnityEngine;

/// <summary>
/// Base of anything placed on the track: its length along the spline, its child obstacles and the
/// total distance at which it is removed.
/// </summary>
public class CycleBaseObstacle : MonoBehaviour
{
    public float _Length;

    public Transform[] _Obstacles;

    // Floating label (CyclePoints with a TextMesh) shown with the points of a destroyed obstacle.
    public GameObject _PointText;

    [NonSerialized]
    public CycleObstacleType _Type;

    [NonSerialized]
    public float _DeleteDistance;

    /// <summary>
    /// Placed at distance along track; nextTrack is the piece after it, or null. Each child
    /// obstacle is laid on the spline at its own distance (its local z), going on to nextTrack past
    /// the end of track.
    /// </summary>
    public void Setup(float distance, CycleTrack track, CycleTrack nextTrack)
    {
        foreach (Transform obstacle in _Obstacles)
        {
            Vector3 local = obstacle.localPosition;
            Quaternion localRot = obstacle.localRotation;
            float dist = distance + local.z;
            Spline spline = track.mSpline;

            if (dist > spline.mLinearLength && nextTrack != null)
            {
                dist -= spline.mLinearLength;
                spline = nextTrack.mSpline;
            }

            Vector3 pos;
            Quaternion rot;
            spline.GetPosQuatByDist(dist, out pos, out rot);
            obstacle.position = pos + rot * new Vector3(local.x, local.y, 0);
            obstacle.rotation = rot * localRot;
        }
    }

    /// <summary>
    /// Gone once the run's total distance passes _DeleteDistance.
    /// </summary>
    public void Update()
    {
        CycleGameManager gameManager = CycleGameManager.pInstance;
        if (gameManager._TotalDistance > _DeleteDistance)
        {
            gameManager._ObstacleList.Remove(this);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The child obstacle that inPart is or is under, or null.
    /// </summary>
    public Transform FindObstacle(Transform inPart)
    {
        for (Transform t = inPart; t != null; t = t.parent)
        {
            for (int i = 0; i < _Obstacles.Length; i++)
            {
                if (_Obstacles[i] == t)
                {
                    return t;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Removes inObstacle (a child obstacle, or this whole object) and scores inPoints on the HUD
    /// with a floating label. It stops touching anything at once.
    /// </summary>
    public void DestroyObstacle(Transform inObstacle, int inPoints)
    {
        if (inPoints > 0)
        {
            CycleGameManager.pInstance._HUDObject.SendMessage("AddScore", inPoints);
            if (_PointText != null)
            {
                GameObject pointText = (GameObject)Instantiate(_PointText, inObstacle.position, Quaternion.identity);
                pointText.GetComponent<TextMesh>().text = "+" + inPoints;
            }
        }
        inObstacle.gameObject.SetActiveRecursively(false);
        Destroy(inObstacle.gameObject);
    }
}
