using System;

/// <summary>
/// Reward tier after a monster round: the blasts and bonus points given for at least _NumCorrect
/// correct answers, with its remark text.
/// </summary>
[Serializable]
public class CycleContentRewardSettings
{
    public int _NumCorrect;
    public int _BlastsEarned;
    public int _BonusPoints;
    public string _Title;
    public int _TitleID;
}
