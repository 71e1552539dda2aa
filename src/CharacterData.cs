using System;

/// <summary>
/// A rider character of the store; prefabName names its bundle and prefab.
/// </summary>
[Serializable]
public class CharacterData : SlideStoreData
{
	public string	prefabName;
}
