/*
 * Shared enums for the cycle game, plus one delegate type. The enums cover themes, game states,
 * play modes and difficulty levels, monster states, actions and arm states, obstacle and monster
 * kinds, and monster animation kinds. None of them sets explicit values, so each member's value is
 * its position counted from zero.
 */
using System;
using UnityEngine;

[Serializable]
public enum CycleThemes
{
    SPACE,
    ICE,
    LAVA,
    JUNGLE,
    CITY
}

public enum CycleGameState
{
    NORMAL,
    BOSS_LOADING,
    CONTENT_APPROACH,
    CONTENT_SLOWING,
    CONTENT_WAITING,
    CONTENT_NORMAL,
    CONTENT_DIALOG,
    CONTENT_BIGBOSS_DIALOG,
    CONTENT_ACCELERATE,
    BOSS_FIRING,
    AFTER_BOSS_WAIT,
    DEATH_SPIN,
    DEAD,
    GAME_OVER,
    TRANSITION_THEME_LOAD,
    THEME_TRANSITION
}

public enum CycleGamePlayMode
{
    NORMAL,
    MONSTER,
    BIGBOSS
}

[Serializable]
public enum CycleDifficultyMode
{
    EASY,
    MEDIUM,
    HARD,
    HYPER
}

public enum CycleMonsterState
{
    IDLE,
    MATH,
    ANTICIPATE,
    GET_DAMAGE,
    ATTACK,
    MOVE_TARGET,
    ESCAPE
}

public enum CycleMonsterActions
{
    NONE,
    MATH,
    RAPID_FIRE,
    IDLE,
    ESCAPE
}
public enum CycleMonsterArmState
{
    IDLE,
    BLOWNOFF,
    GROW
}

public enum CycleObstacleType
{
    OBSTACLE,
    POWERUP
}
public enum CycleMonsterType
{
    MINI_BOSS,
    BIG_BOSS
}

/// <summary>
/// Delegate type for methods that take one CycleThemeData and return nothing.
/// </summary>
public delegate void CycleTrackLoadEventHandler(CycleThemeData themeData);

public enum MonsterAnimType
{
    IDLE,
    HIT,
    THROW,
    DEFEAT,
    /// <summary>
    /// NONE comes last here, unlike in CycleMonsterActions where it comes first, so its value here
    /// is 4 rather than 0.
    /// </summary>
    NONE
}
