using System;
using UnityEngine;

/// <summary>
/// A shot mode that can be unlocked: its icon, name and description.
/// </summary>
[Serializable]
public class CycleWeaponModeUnlockData
{
    public Texture2D _IconTexture;
    public string _ShotName;
    public int _ShotNameID;
    public string _ShotDescription;
    public int _ShotDescriptionID;
}
