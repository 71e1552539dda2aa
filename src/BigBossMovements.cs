/*
 * Three movement choices for the big boss: none, forward or backward.
 */
using UnityEngine;

public enum BigBossMovements
{
    NONE,
    MOVE_FORWARD,
    MOVE_BACKWARD
}
