using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The product's configuration: service keys and secret, the session token, and the addresses
/// that resource URL prefixes (RS_DATA, RS_CONTENT ...) stand for. Init reads ProductConfig.xml
/// under Application.dataPath; pIsReady once it is read.
/// </summary>
public static class ProductConfig
{
	private static bool mIsReady;
	private static string mApiKey;
	private static string mSecret;
	private static string mToken;
	private static Dictionary<string, string> mURLs = new Dictionary<string, string>();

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
		if (!mIsReady)
		{
			RsResourceManager.Load("ProductConfig.xml", ConfigLoaded);
		}
	}

	private static void ConfigLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
	{
		if (inEvent == RsResourceLoadEvent.ERROR)
		{
			UtDebug.LogError("Product config missing: " + inURL);
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((string)inObject);
		XmlElement root = doc.DocumentElement;
		mApiKey = root["ApiKey"].InnerText;
		mSecret = root["Secret"].InnerText;
		foreach (XmlElement url in root.GetElementsByTagName("URL"))
		{
			mURLs[url.GetAttribute("Prefix")] = url.InnerText;
		}
		mIsReady = true;
	}

	// The address a resource URL prefix stands for, or null when the config has none.
	public static string GetURL(string inPrefix)
	{
		string url;
		mURLs.TryGetValue(inPrefix, out url);
		return url;
	}
}
