using System;

/// <summary>
/// A maths lesson topic of the store.
/// </summary>
[Serializable]
public class ContentData : SlideStoreData
{
}
