using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads resources: files and asset bundles by URL, assets from loaded bundles, and prefabs from
/// the built-in resources. Loads report to an RsResourceEventHandler on a later frame.
/// A URL's RS_ prefix (RS_DATA/..., RS_CONTENT/...) stands for an address of the product config,
/// so such loads wait for the config; the rest of a relative URL is under Application.dataPath.
/// A file there is read as text; any other URL is opened as an asset bundle.
/// </summary>
public static class RsResourceManager
{
	private static Dictionary<string, AssetBundle> mBundles = new Dictionary<string, AssetBundle>();

	// Answers COMPLETE with the text (string) or the AssetBundle, else ERROR.
	public static void Load(string inURL, RsResourceEventHandler inCallback)
	{
		UtWWWAsync.AnswerLater(delegate
		{
			if (!ProductConfig.pIsReady && inURL.StartsWith("RS_"))
			{
				Load(inURL, inCallback);
				return;
			}
			object result = Open(inURL);
			if (result != null)
			{
				inCallback(inURL, RsResourceLoadEvent.COMPLETE, 1f, result);
			}
			else
			{
				inCallback(inURL, RsResourceLoadEvent.ERROR, 0f, null);
			}
		});
	}

	private static object Open(string inURL)
	{
		string path = ResolveURL(inURL);
		if (File.Exists(path))
		{
			return File.ReadAllText(path);
		}
		AssetBundle bundle = FindBundle(inURL);
		if (bundle == null)
		{
			bundle = AssetBundle.CreateFromFile(path);
			if (bundle == null)
			{
				return null;
			}
			mBundles[path] = bundle;
		}
		return bundle;
	}

	private static AssetBundle FindBundle(string inURL)
	{
		AssetBundle bundle;
		if (mBundles.TryGetValue(ResolveURL(inURL), out bundle) && bundle != null)
		{
			return bundle;
		}
		return null;
	}

	// inPath is "bundle URL/asset name" of a bundle already loaded.
	public static UnityEngine.Object LoadAssetFromBundle(string inPath)
	{
		int slash = inPath.LastIndexOf('/');
		AssetBundle bundle = FindBundle(inPath.Substring(0, slash));
		return bundle != null ? bundle.Load(inPath.Substring(slash + 1)) : null;
	}

	// Loads the bundle if needed and answers with the asset. Returns the asset at once when the
	// bundle is already loaded, else null.
	public static UnityEngine.Object LoadAssetFromBundle(string inBundleURL, string inAssetName, RsResourceEventHandler inCallback, Type inType)
	{
		Load(inBundleURL, delegate(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
		{
			AssetBundle bundle = inObject as AssetBundle;
			UnityEngine.Object asset = bundle != null ? bundle.Load(inAssetName, inType) : null;
			if (asset != null)
			{
				inCallback(inURL + "/" + inAssetName, RsResourceLoadEvent.COMPLETE, 1f, asset);
			}
			else
			{
				inCallback(inURL + "/" + inAssetName, RsResourceLoadEvent.ERROR, 0f, null);
			}
		});
		AssetBundle open = FindBundle(inBundleURL);
		return open != null ? open.Load(inAssetName, inType) : null;
	}

	public static UnityEngine.Object LoadAssetFromResources(string inName)
	{
		return Resources.Load(inName);
	}

	// Unloads a loaded bundle; the objects made from it stay.
	public static void Unload(string inURL)
	{
		AssetBundle bundle = FindBundle(inURL);
		if (bundle != null)
		{
			mBundles.Remove(ResolveURL(inURL));
			bundle.Unload(false);
		}
	}

	// The file path (or absolute URL) that a resource URL stands for.
	public static string ResolveURL(string inURL)
	{
		int slash = inURL.IndexOf('/');
		string address = slash > 0 ? ProductConfig.GetURL(inURL.Substring(0, slash)) : null;
		if (address != null)
		{
			inURL = address + inURL.Substring(slash + 1);
		}
		if (inURL.Contains("://"))
		{
			return inURL;
		}
		return Path.GetFullPath(Path.Combine(Application.dataPath, inURL));
	}
}
