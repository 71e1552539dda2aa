using System;
using UnityEngine;

/// <summary>
/// Settings for the maths part of the race: the speed and camera while a monster is answered,
/// braking time, monster distances and the level-up texts.
/// </summary>
[Serializable]
public class CycleContentSettings
{
    public float _CycleSpeed;
    public float _CycleBrakeTime;
    public Vector3 _CameraOffset;
    public float _MonsterDistance;
    public float _BigBossDistance;
    public float _BlankChangeTime;
    public int _MonstersToLevelUp;
    public string _LevelUpText;
    public int _LevelUpTextID;
    public string _HyperModeText;
    public int _HyperModeTextID;
}
