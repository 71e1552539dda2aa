// Stand-in for the studio's achievement service: records that the player did an achievement task.
public static class UserAchievementTask
{
	public static void Set(int inAchievementID, int inValue, string inData)
	{
		throw new System.NotImplementedException();
	}
}
