using System;

/// <summary>
/// One tutorial stage: its text, the interface item it points at, the items that flash, the
/// distance it lasts and its obstacle settings.
/// </summary>
[Serializable]
public class CycleTutorialStage
{
    public string _Description;
    public int _DescriptionID;
    public string _UiItem;
    public string[] _FlashItems;
    public float _Distance;
    public CycleDifficultySettings _Settings;
}
