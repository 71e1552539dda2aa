// Stand-in for the engine's AssetBundle: named assets that the host registers under a URL or file
// path (Register); CreateFromFile opens the registered bundle. Each asset is built on its first Load.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		static Dictionary<string, Func<AssetBundle>> sRegistry = new Dictionary<string, Func<AssetBundle>>();
		static Dictionary<string, AssetBundle> sOpen = new Dictionary<string, AssetBundle>();

		internal string mPath;
		internal bool mUnloaded;
		List<string> mAssetNames = new List<string>();
		Dictionary<string, Func<Object>> mBuilders = new Dictionary<string, Func<Object>>();
		internal Dictionary<string, Object> mAssets = new Dictionary<string, Object>();

		// Stand-in only: a bundle made by the host.
		public AssetBundle(string name)
		{
			mName = name;
		}

		// Stand-in only: an asset of the bundle, built on its first Load.
		public void AddAsset(string name, Func<Object> builder)
		{
			if (!mBuilders.ContainsKey(name))
			{
				mAssetNames.Add(name);
			}
			mBuilders[name] = builder;
		}

		// Stand-in only: an asset of the bundle that already exists.
		public void AddAsset(string name, Object asset)
		{
			AddAsset(name, delegate { return asset; });
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			if (mUnloaded)
			{
				Debug.LogError("AssetBundle " + mName + " has been unloaded");
				return null;
			}
			string key = FindName(name);
			if (key == null)
			{
				return null;
			}
			Object asset;
			if (!mAssets.TryGetValue(key, out asset) || asset == null)
			{
				asset = mBuilders[key]();
				if (asset == null)
				{
					return null;
				}
				Resources.MarkLoadedAsset(asset);
				mAssets[key] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		// With true, the assets loaded from the bundle are destroyed too.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (mUnloaded)
			{
				return;
			}
			mUnloaded = true;
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in mAssets.Values)
				{
					if (o != null)
					{
						DestroyImmediate(o, true);
					}
				}
			}
			mAssets.Clear();
			if (mPath != null)
			{
				sOpen.Remove(mPath);
			}
			DestroyImmediate(this);
		}

		string FindName(string name)
		{
			if (name == null)
			{
				return null;
			}
			if (mBuilders.ContainsKey(name))
			{
				return name;
			}
			foreach (string n in mAssetNames)
			{
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
				{
					return n;
				}
			}
			return null;
		}

		// Stand-in only (host): the bundle to give for a URL or file path.
		public static void Register(string url, Func<AssetBundle> builder)
		{
			sRegistry[url] = builder;
		}

		// Opens the bundle registered under this path (or URL); null when none is, or when it is
		// already open, as in the engine.
		public static AssetBundle CreateFromFile(string path)
		{
			Func<AssetBundle> builder;
			if (path == null || !sRegistry.TryGetValue(path, out builder))
			{
				Debug.LogError("AssetBundle not found: " + path);
				return null;
			}
			AssetBundle open;
			if (sOpen.TryGetValue(path, out open) && open != null)
			{
				Debug.LogError("The asset bundle '" + path + "' can't be loaded because another asset bundle with the same files is already loaded.");
				return null;
			}
			AssetBundle bundle = builder();
			if (bundle == null)
			{
				return null;
			}
			bundle.mPath = path;
			sOpen[path] = bundle;
			return bundle;
		}

		internal static void Reset()
		{
			sRegistry.Clear();
			sOpen.Clear();
		}
	}
}
