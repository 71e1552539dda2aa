using System;

/// <summary>
/// A display name the player can pick.
/// </summary>
[Serializable]
public class DisplayName
{
	public string Name;
}
