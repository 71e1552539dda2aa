using System;

/// <summary>
/// An integer range; callers draw from it with Random.Range.
/// </summary>
[Serializable]
public class CycleMinMax
{
    public int _Min;
    public int _Max;
}
