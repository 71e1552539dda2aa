using System;

/// <summary>
/// A texture of a store item, by name.
/// </summary>
[Serializable]
public class ItemDataTexture
{
	public string TextureName;
}
