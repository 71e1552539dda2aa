using System;
using UnityEngine;

/// <summary>
/// One difficulty of a track: speed, track colours, obstacle and shield sets and how many sets
/// come before a monster.
/// </summary>
[Serializable]
public class CycleDifficultySettings
{
    public CycleDifficultyMode _DifficultyMode;
    public float _CycleSpeed;
    public Color _Color1;
    public Color _Color2;
    public GameObject[] _Obstacles;
    public CycleMinMax _ObstacleCount;
    public CycleMinMax _ObstacleDistance;
    public GameObject[] _Shields;
    public float _ShieldChance;
    public CycleMinMax _ShieldCount;
    public int _SetsBetweenContent;
}
