using System;

/// <summary>
/// Loads resources: files and asset bundles by URL, assets from loaded bundles, and prefabs from
/// the built-in resources. Loads report to an RsResourceEventHandler.
/// </summary>
public static class RsResourceManager
{
	public static void Load(string inURL, RsResourceEventHandler inCallback)
	{
		throw new NotImplementedException();
	}

	// inPath is "bundle URL/asset name" of a bundle already loaded.
	public static UnityEngine.Object LoadAssetFromBundle(string inPath)
	{
		throw new NotImplementedException();
	}

	public static UnityEngine.Object LoadAssetFromBundle(string inBundleURL, string inAssetName, RsResourceEventHandler inCallback, Type inType)
	{
		throw new NotImplementedException();
	}

	public static UnityEngine.Object LoadAssetFromResources(string inName)
	{
		throw new NotImplementedException();
	}

	public static void Unload(string inURL)
	{
		throw new NotImplementedException();
	}

	public static string ResolveURL(string inURL)
	{
		throw new NotImplementedException();
	}
}
