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

	// The start of the current player's PlayerPrefs keys: the user ID, or nothing for a guest.
	public static string pPrefsPrefix
	{
		get { return (mInstance != null && mInstance.UserID != null) ? mInstance.UserID : string.Empty; }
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
