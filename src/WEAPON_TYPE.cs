/*
 * Two weapon modes, normal shooting and blast, marked serializable.
 */
using UnityEngine;

[System.Serializable]
public enum WEAPON_TYPE
{
    NORMAL_SHOOTING,
    BLAST
}
