/// <summary>
/// The player's membership.
/// </summary>
public static class SubscriptionInfo
{
	private static bool mIsMember;

	public static bool pIsMember
	{
		get { return mIsMember; }
		set { mIsMember = value; }
	}
}
