// Stand-in for the studio's web services: accounts, children, tokens and currency, kept in a
// local file. Every call answers through its WsServiceEventHandler.
public static class WsWebService
{
	private static string mToken;

	public static void SetToken(string inToken)
	{
		mToken = inToken;
	}

	public static void LoginParent(string inUserName, string inPassword, string inMacAddress, string inLocale, WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void LogOffParent(WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void LoginChild(string inParentToken, string inChildUserID, string inLocale, WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void IsValidApiToken_V2(WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void GetUserInfoByApiToken(WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void RecoverPassword(string inEmail, WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void SetGameCurrency(int inAmount, WsServiceEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}
}
