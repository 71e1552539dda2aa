// Stand-in for the studio's online high scores: the page the high-score menu opens on.
public enum eLaunchPage
{
	SUBJECT_BEST_SCORE,
	FriendsPage
}
