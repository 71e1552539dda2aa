using System;

/// <summary>
/// Per lesson and difficulty: the correct answers needed to beat a monster and the length of the
/// maths session. Read from XML.
/// </summary>
[Serializable]
public class CycleLessonData
{
    public int _LessonID;
    public CycleDifficultyMode _Difficulty;
    public int _CorrectAnswersToBeatBoss;
    public float _MathSessionDuration;
}
