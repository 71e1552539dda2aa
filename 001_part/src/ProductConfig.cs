/// <summary>
/// The product's configuration: service keys and secret, the session token, and the addresses
/// of its content and services.
/// </summary>
public static class ProductConfig
{
	private static bool mIsReady;
	private static string mApiKey;
	private static string mSecret;
	private static string mToken;

	public static bool pIsReady
	{
		get { return mIsReady; }
	}

	public static string pApiKey
	{
		get { return mApiKey; }
	}

	public static string pSecret
	{
		get { return mSecret; }
	}

	public static string pToken
	{
		get { return mToken; }
		set { mToken = value; }
	}

	public static void Init()
	{
		throw new System.NotImplementedException();
	}
}
