// The scene's inventory part: the inventory prefab (bundle PfUiCycleInventory: UiCycleInventory with
// its weapon, ride and rider lists, its camera and its theme row), its prompt
// (PfUiCycleInventoryPromptDB), the bundles of the store's rides and riders and of the weapons' icons.
using System.IO;
using UnityEngine;

public static class InventoryScene
{
	public static void Register()
	{
		Prefabs.Bundle("PfUiCycleInventory", "PfUiCycleInventory", Prefab);
		Resources.Register("PfUiCycleInventoryPromptDB", delegate { return MainScene.UiPrefab<UiCycleInventoryPrompt>("PfUiCycleInventoryPromptDB", "CycleInventoryPromptDB").gameObject; });
		foreach (string rider in new string[] { "PfCharacterMax", "PfCharacterZoe", "PfCharacterRex" })
		{
			Prefabs.Bundle(rider, rider, delegate
			{
				GameObject go = GameObject.CreateAsset(rider);
				Label(go, "Label", rider.Substring(11), 2.5f);
				return go;
			});
		}
		foreach (string ride in new string[] { "PfCycleStandard", "PfCycleTurbo", "PfCycleStar" })
		{
			Prefabs.Bundle(ride, ride, delegate { return Ride(ride); });
		}
		// Opened once the weapons' store data is read.
		AssetBundle.Register(Path.GetFullPath(Path.Combine(Application.dataPath, "WeaponIcons.unity3d")), delegate
		{
			AssetBundle bundle = new AssetBundle("WeaponIcons");
			foreach (ItemData item in ItemsInStoreData.GetItems(CycleGameManager.STORE_ID))
			{
				string icon = item.IconName.Substring(item.IconName.LastIndexOf('/') + 1);
				bundle.AddAsset(icon, new Texture2D(icon, 64, 64));
			}
			return bundle;
		});
	}

	static Object Prefab()
	{
		UiCycleInventory inv = MainScene.UiPrefab<UiCycleInventory>("PfUiCycleInventory", "CycleInventory");
		GameObject go = inv.gameObject;
		UiCycleInventoryMenu weapons = Menu(go.AddComponent<UiCycleInventoryMenu>(), 130);
		weapons._DefaultCategoryID = 300;
		weapons._LockedIcon = new Texture2D("IcoLock", 60, 60);
		Menu(go.AddComponent<UiCycleVehicleInventoryMenu>(), 280);
		Menu(go.AddComponent<UiCyclePlayerInventoryMenu>(), 430);

		GameObject cam = GameObject.CreateAsset("CycleCamera");
		cam.transform.parent = go.transform;
		cam.transform.position = new Vector3(-4, -2, -10);
		cam.AddComponent<Camera>();

		GameObject themes = GameObject.CreateAsset("ThemesInventory");
		themes.transform.parent = go.transform;
		themes.AddComponent<UiThemesInventory>()._Priority = 21;
		ViewLoader.Load(themes.AddComponent<UiThemesInventoryMenu>(), "ThemesInventory");
		return go;
	}

	// One of the inventory's lists: a row of items 110 apart at y.
	static T Menu<T>(T menu, float y) where T : UiMenu
	{
		menu._ParentInterfaceName = "UiCycleInventory";
		menu._BitmapList = new Texture[0];
		menu._IsRow = true;
		menu._MenuRect = new Rect(40, y, 560, 110);
		menu._ItemRect = new Rect(0, 0, 110, 110);
		return menu;
	}

	// A ride: the race's cycle under its own name, with a 3D text of its name, and every weapon of
	// the store on it (each weapon's model a 3D text, shown while it is the active weapon).
	static Object Ride(string name)
	{
		GameObject go = (GameObject)RaceScene.Cycle();
		go.name = name;
		CycleController cc = go.GetComponent<CycleController>();
		Label(cc._Cycle, "Label", name.Substring(7), 1);
		CycleShooting first = cc._Weapons[0];
		cc._Weapons = new CycleShooting[5];
		for (int i = 0; i < cc._Weapons.Length; i++)
		{
			CycleShooting weapon = new CycleShooting();
			weapon._Projectile = first._Projectile;
			weapon._ProjectileStartOffset = first._ProjectileStartOffset;
			weapon._WeaponID = 3001 + i;
			weapon._Model = Label(cc._Cycle, "Weapon", "Weapon " + weapon._WeaponID, 0.5f);
			cc._Weapons[i] = weapon;
		}
		return go;
	}

	static GameObject Label(GameObject parent, string name, string text, float y)
	{
		GameObject go = GameObject.CreateAsset(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(0, y, 0);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>().text = text;
		return go;
	}
}
