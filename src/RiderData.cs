using System;

/// <summary>
/// A ride (hover cycle) of the store; prefabName names its bundle and prefab.
/// </summary>
[Serializable]
public class RiderData : SlideStoreData
{
	public string	prefabName;
}
