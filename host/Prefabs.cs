// The prefabs and asset bundles the game loads by name (Resources and RS_DATA/... bundles).
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Prefabs
{
	public static void Register()
	{
		// Each name maps to a delegate that builds its prefab; RegisterScene's methods are passed
		// as builders of the same kind.
		Resources.Register("PfUiGenericDB", delegate { return MainScene.UiPrefab<UiGenericDB>("PfUiGenericDB", "GenericDB").gameObject; });
		Resources.Register("PfUiChildLogin", delegate { return MainScene.UiPrefab<UiChildLogIn>("PfUiChildLogin", "ChildLogIn").gameObject; });
		Resources.Register("PfUiRegister", RegisterScene.Register);
		Resources.Register("PfUiAddChild", RegisterScene.AddChild);
		Resources.Register("PfUiUsername", RegisterScene.Username);
		Resources.Register("PfUiPasswordRecover", delegate { return MainScene.UiPrefab<UiPasswordRecover>("PfUiPasswordRecover", "PasswordRecover").gameObject; });
		// The language is read once, here, so the logo and game page names carry the language
		// current at registration.
		string language = UtUtilities.GetLocaleLanguageV2();
		Resources.Register("Logo_" + language, delegate { return new Texture2D("Logo_" + language, 500, 180); });
		Resources.Register("GamePage_" + language, delegate { return new Texture2D("GamePage_" + language, 1024, 768); });
		// With no asset name, the bundle is registered empty.
		Bundle("PfCycleLevel", null, null);
		InventoryScene.Register();
		StoreScene.Icons();
		Bundle("Content/Assets/LessonsMultiply", null, null);
	}

	// The bundle RS_DATA/<path>.unity3d, with one asset (made on each load) or none.
	public static void Bundle(string path, string asset, Func<Object> builder)
	{
		// The key is the absolute path of <dataPath>/<path>.unity3d, e.g. "PfCycleLevel" gives
		// <dataPath>/PfCycleLevel.unity3d.
		AssetBundle.Register(Path.GetFullPath(Path.Combine(Application.dataPath, path + ".unity3d")), delegate
		{
			AssetBundle bundle = new AssetBundle(path);
			if (asset != null)
			{
				// The builder is handed on, not called here.
				bundle.AddAsset(asset, builder);
			}
			return bundle;
		});
	}
}
