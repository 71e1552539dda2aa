// The scene's store part: the in-app purchase manager, the store prefab (PfUiIAP: UiIAP with its
// item list UiIAPMenu) and the bundle of store icons, one blank icon per store item.
using System.IO;
using UnityEngine;

public static class StoreScene
{
	public static void Build(CycleGameManager gm)
	{
		new GameObject("IAPManager").AddComponent<IAPManager>();
		Resources.Register("PfUiIAP", Prefab);
	}

	static Object Prefab()
	{
		UiIAPMenu menu = GameObject.CreateAsset("PfUiIAP").AddComponent<UiIAPMenu>();
		menu._ParentInterfaceName = "UiIAP";
		menu._BitmapList = new Texture[0];
		menu._MenuRect = new Rect(40, 110, 460, 600);
		menu._ItemRect = new Rect(0, 0, 460, 120);
		ViewLoader.Load(menu.gameObject.AddComponent<UiIAP>(), "Store");
		return menu.gameObject;
	}

	// The bundle RS_DATA/StoreIcons.unity3d (opened once the store data is read).
	public static void Icons()
	{
		AssetBundle.Register(Path.GetFullPath(Path.Combine(Application.dataPath, "StoreIcons.unity3d")), delegate
		{
			AssetBundle bundle = new AssetBundle("StoreIcons");
			SlideStoreSettings s = PSSlideStoreData.pSlideStoreSettings;
			foreach (SlideStoreData[] list in new SlideStoreData[][] { s.gemsDataList, s.characterDataList, s.riderDataList, s.themeDataList, s.contentDataList })
			{
				foreach (SlideStoreData item in list)
				{
					bundle.AddAsset(item.iconName, new Texture2D(item.iconName, 64, 64));
				}
			}
			return bundle;
		});
	}
}
