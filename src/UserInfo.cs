/// <summary>
/// The logged-in player's account as the web services return it; pInstance is the current one.
/// </summary>
public class UserInfo
{
	private static UserInfo mInstance;
	private static bool mIsReady;
	private static string mDisplayName = string.Empty;

	public string UserID;
	// The child's name (the child login screen lists it) and the name shown to other players.
	public string Name;
	public string DisplayName;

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

	// Takes the answer of WsWebService.GetUserInfoByApiToken: the logged-in player and the name.
	public static void WsGetEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
	{
		if (inType == WsServiceType.GET_USER_INFO && inEvent == WsServiceEvent.COMPLETE && inObject != null)
		{
			mInstance = (UserInfo)inObject;
			mDisplayName = mInstance.DisplayName;
			mIsReady = true;
		}
	}
}
