using UnityEngine;
using Xunit;

// The inventory from the lesson menu: a ride picked becomes the cycle of the next race, a weapon not
// owned opens the prompt with the store, and the rules of its lock marks and of equipping.
// The weapons stand in a row from x 45 (3001) 110 apart at y 135; a weapon's centre is 55 in.
public class InventoryTests
{
	// Starts the game with the tutorial done and that many gems.
	static GameHost Start(string dataDir, int gems)
	{
		GameHost host = TestGame.Start(dataDir);
		ProductData.AddTutorial("BlasterCycle");
		host.Run("wait 3");
		IAPManager.pInstance.pGemCount = gems;
		return host;
	}

	// Opens the inventory from the title through the lesson menu.
	static string Open(GameHost host)
	{
		return TestGame.Run(host, "click BtnClose", "click BtnPlay", "click BtnScInventory", "wait 1");
	}

	[Fact]
	public void APickedRideIsTheCycleOfTheNextRace()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir, 0);
		CommonInventoryDataOffline.AddPurchasedItem("1102");
		Open(host);
		Assert.Contains("TextMesh Label \"Turbo\"", TestGame.Run(host, "click Rider_1", "wait 1"));
		Assert.Equal("1102", PlayerPrefs.GetString("CYCLE"));

		Assert.Contains("BtnScInventory", TestGame.Run(host, "click BtnClose"));
		string screen = TestGame.Run(host, "click Add to 20", "wait 5");
		Assert.Contains("BtnShoot", screen);
		Assert.Equal("PfCycleTurbo(Clone)", CycleGameManager.pInstance._CycleController.name);
		Assert.True(CycleGameManager.pInstance._CycleController.Speed > 0);
		TestGame.End(dir);
	}

	[Fact]
	public void AWeaponNotOwnedOffersItsThemeAndTheStore()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir, 0);
		Open(host);
		string screen = TestGame.Run(host, "tap 210 190", "wait 1");
		Assert.Contains("TxtMessage \"Buy Ice in the store to unlock this weapon.\"", screen);
		Assert.Contains("TxtCost \"20\"", screen);
		screen = TestGame.Run(host, "click BtnStore", "wait 1");
		Assert.Contains("BtnTabGems", screen);
		Assert.DoesNotContain("BkgInventory", screen);
		TestGame.End(dir);
	}

	// Weapon marks: owned none, its theme owned a lock, else the buy badge; a locked weapon's prompt
	// has no store, a badged one sells its theme; an owned weapon is equipped; a ride is bought with
	// gems, a rider costing more offers the store; the arrows turn the cycle; the theme is kept.
	[Fact]
	public void LockAndEquipRules()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir, 70);
		CommonInventoryDataOffline.pInstance.AddItem(3003, true);
		CommonInventoryDataOffline.AddPurchasedItem("2002");
		string screen = Open(host);
		Assert.Contains("Texture AniLock [IcoLock] 175,155 60x60", screen);
		Assert.DoesNotContain("BtnBuy [IcoBuy] 219,135", screen);
		Assert.DoesNotContain("BtnBuy [IcoBuy] 329,135", screen);
		Assert.Contains("BtnBuy [IcoBuy] 439,135", screen);
		Assert.Contains("BtnBuy [IcoBuy] 549,135", screen);
		Assert.Contains("BtnBuy [IcoBuy] 219,285", screen);
		Assert.Contains("BtnBuy [IcoBuy] 219,435", screen);

		screen = TestGame.Run(host, "tap 210 190", "wait 1");
		Assert.Contains("TxtMessage \"Beat the big boss of Ice to unlock this weapon.\"", screen);
		Assert.DoesNotContain("BtnStore", screen);
		TestGame.Run(host, "click BtnOK");
		screen = TestGame.Run(host, "tap 430 190", "wait 1", "click Buy");
		Assert.True(CommonInventoryDataOffline.pInstance.IsItemPurchased("2004"));
		Assert.Contains("Texture AniLock [IcoLock] 395,155 60x60", screen);
		Assert.DoesNotContain("BtnBuy [IcoBuy] 439,135", screen);

		Assert.Contains("TextMesh Weapon \"Weapon 3003\"", TestGame.Run(host, "tap 320 190"));
		Assert.Equal(3003, CycleGameManager.pInstance._CycleController.pActiveWeaponID);

		screen = TestGame.Run(host, "click Rider_2", "wait 1", "click Buy");
		Assert.True(CommonInventoryDataOffline.pInstance.IsItemPurchased("1103"));
		Assert.Equal(0, IAPManager.pInstance.pGemCount);
		Assert.DoesNotContain("BtnBuy [IcoBuy] 329,285", screen);
		screen = TestGame.Run(host, "click Character_1", "wait 1");
		Assert.Contains("TxtMessage \"You need more gems. Get them in the store!\"", screen);
		Assert.Contains("disabled", screen.Substring(screen.IndexOf("BtnBuy \"Buy\"")).Split('\n')[0]);
		TestGame.Run(host, "click BtnOK");

		Transform cycle = CycleGameManager.pInstance._CycleController.transform;
		Quaternion turn = cycle.rotation;
		TestGame.Run(host, "click BtnCmCycleScrollLt");
		Assert.NotEqual(turn, cycle.rotation);

		TestGame.Run(host, "click Lava");
		Assert.Contains("LastTheme=2003", PlayerPrefs.GetString(UserInfo.pPrefsPrefix + "PAIR_12345"));
		TestGame.End(dir);
	}
}
