using System;

/// <summary>
/// A race theme of the store.
/// </summary>
[Serializable]
public class ThemeData : SlideStoreData
{
}
