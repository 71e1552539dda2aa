/// <summary>
/// The logged-in player's account as the web services return it; pInstance is the current one.
/// </summary>
public class UserInfo
{
	private static UserInfo mInstance;
	private static bool mIsReady;
	private static string mDisplayName = string.Empty;

	public string UserID;

	public static UserInfo pInstance
	{
		get { return mInstance; }
	}

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	public static string pDisplayName
	{
		get { return mDisplayName; }
		set { mDisplayName = value; }
	}

	// Takes the answer of WsWebService.GetUserInfoByApiToken.
	public static void WsGetEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		throw new System.NotImplementedException();
	}
}
