/// <summary>
/// The player's membership. Membership is sold through the billing services, which answer unpaid
/// here, so no player is a member.
/// </summary>
public static class SubscriptionInfo
{
	public static bool pIsMember
	{
		get { return false; }
	}
}
