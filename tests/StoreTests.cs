using UnityEngine;
using Xunit;

// The store: unlocking with gems, gem purchases that billing refuses or (in a test) pays, and the
// store's rules.
public class StoreTests
{
	static GameHost sHost;

	// Starts the game with that data folder and that many gems, and opens the store from the title.
	static void OpenStore(string dir, int gems)
	{
		sHost = TestGame.Start(dir);
		sHost.Run("wait 1");
		PlayerPrefs.SetInt("GEMCOUNT", gems);
		TestGame.Run(sHost, "click BtnStore", "wait 1");
	}

	[Fact]
	public void UnlockingAThemeTakesTheGemsAndStaysUnlocked()
	{
		string dir = TestGame.NewDataDir();
		OpenStore(dir, 100);
		Assert.Contains("\"Are you sure you want to unlock Ice\"", TestGame.Run(sHost, "click BtnTabThemes", "click BtnBuy"));
		Assert.Contains("TxtGemConter \"80\"", TestGame.Run(sHost, "click BtnOK"));
		Assert.Contains("BtnPlay", TestGame.Run(sHost, "click BtnClose"));

		OpenStore(dir, PlayerPrefs.GetInt("GEMCOUNT"));
		Assert.Equal(80, PlayerPrefs.GetInt("GEMCOUNT"));
		Assert.Matches("TxtHeader \"Ice\".*\n.*TxtCost \"Purchased\"", TestGame.Run(sHost, "click BtnTabThemes"));
		Assert.True(CommonInventoryDataOffline.pInstance.IsItemPurchased("2002"));
		TestGame.End(dir);
	}

	[Fact]
	public void AGemPurchaseIsRefusedAndTheGemsStay()
	{
		string dir = TestGame.NewDataDir();
		OpenStore(dir, 5);
		string screen = TestGame.Run(sHost, "click BtnBuy", "wait 1");
		Assert.Contains("TxtGemConter \"5\"", screen);
		Assert.Matches("BtnBuy \"Buy\" \\[BtnBuy\\] [0-9,x ]+\n", screen);
		Assert.Equal(5, PlayerPrefs.GetInt("GEMCOUNT"));
		TestGame.End(dir);
	}

	[Fact]
	public void APaidGemPurchaseAddsTheGems()
	{
		string dir = TestGame.NewDataDir();
		OpenStore(dir, 5);
		IABAndroid.pTestPurchasesPaid = true;
		Assert.Contains("TxtGemConter \"555\"", TestGame.Run(sHost, "click Bag of Gems", "click BtnBuy", "wait 1"));
		Assert.Equal(555, PlayerPrefs.GetInt("GEMCOUNT"));
		TestGame.End(dir);
	}

	// Locked items come first, an unlocked one moves to the end; the all-themes item unlocks every
	// theme; an item costing more than the gems offers the gems tab instead.
	[Fact]
	public void StoreRules()
	{
		string dir = TestGame.NewDataDir();
		OpenStore(dir, 90);
		Assert.Matches("\"Ice\"(.|\n)*\"Jungle\"(.|\n)*\"City\"(.|\n)*\"All Themes\"(.|\n)*\"Lava\".*\n.*\"Purchased\"", TestGame.Run(sHost, "click BtnTabThemes", "click Lava", "click BtnBuy", "click BtnOK"));

		string screen = TestGame.Run(sHost, "click All Themes", "click BtnBuy", "click BtnOK");
		Assert.Contains("TxtGemConter \"10\"", screen);
		Assert.DoesNotContain("AniIconGems", screen);
		foreach (string id in new string[] { "2002", "2003", "2004", "2005", "buyallthemes" })
		{
			Assert.True(CommonInventoryDataOffline.pInstance.IsItemPurchased(id), id);
		}

		Assert.Contains("\"You dont have enough gems to unlock Turbo Cycle. Buy Gems from Gems store!\"", TestGame.Run(sHost, "click BtnTabRides", "click BtnBuy"));
		screen = TestGame.Run(sHost, "click BtnOK");
		Assert.Contains("TxtItemName \"Handful of Gems\"", screen);
		Assert.Contains("TxtGemConter \"10\"", screen);
		Assert.False(CommonInventoryDataOffline.pInstance.IsItemPurchased("1102"));
		TestGame.End(dir);
	}
}
