using System;

/// <summary>
/// The rollover dialog of a store item: the bundle it is in and its name there.
/// </summary>
[Serializable]
public class ItemDataRollover
{
	public string Bundle;
	public string DialogName;
}
