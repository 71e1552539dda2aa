/*
 * Pages of a high score display, numbered from zero upward.
 */
using UnityEngine;

public enum HighScoreDisplayPage
{
    /// <summary>
    /// Explicit zero, so the pages that follow are 1, 2 and 3.
    /// </summary>
    ALLSCORES = 0,
    MYSCORES,
    REWARDS,
    MYBUDDYSCORES
}
