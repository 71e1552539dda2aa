using System;
using System.IO;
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
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		sHost = GameHost.Start();
		sHost.Run("wait 1");
		PlayerPrefs.SetInt("GEMCOUNT", gems);
		sHost.Run("click BtnStore");
		sHost.Run("wait 1");
	}

	static string NewDataDir()
	{
		return Path.Combine(Path.GetTempPath(), "store-test-" + Guid.NewGuid().ToString("N"));
	}

	static void End(string dir)
	{
		PlayerLoop.Reset();
		Directory.Delete(dir, true);
	}

	[Fact]
	public void UnlockingAThemeTakesTheGemsAndStaysUnlocked()
	{
		string dir = NewDataDir();
		OpenStore(dir, 100);
		sHost.Run("click BtnTabThemes");
		sHost.Run("click BtnBuy");
		Assert.Contains("\"Are you sure you want to unlock Ice\"", sHost.Run("screen"));
		sHost.Run("click BtnOK");
		Assert.Contains("TxtGemConter \"80\"", sHost.Run("screen"));
		sHost.Run("click BtnClose");
		Assert.Contains("BtnPlay", sHost.Run("screen"));

		OpenStore(dir, PlayerPrefs.GetInt("GEMCOUNT"));
		Assert.Equal(80, PlayerPrefs.GetInt("GEMCOUNT"));
		sHost.Run("click BtnTabThemes");
		Assert.Matches("TxtHeader \"Ice\".*\n.*TxtCost \"Purchased\"", sHost.Run("screen"));
		Assert.True(CommonInventoryDataOffline.pInstance.IsItemPurchased("2002"));
		End(dir);
	}

	[Fact]
	public void AGemPurchaseIsRefusedAndTheGemsStay()
	{
		string dir = NewDataDir();
		OpenStore(dir, 5);
		sHost.Run("click BtnBuy");
		sHost.Run("wait 1");
		string screen = sHost.Run("screen");
		Assert.Contains("TxtGemConter \"5\"", screen);
		Assert.Matches("BtnBuy \"Buy\" \\[BtnBuy\\] [0-9,x ]+\n", screen);
		Assert.Equal(5, PlayerPrefs.GetInt("GEMCOUNT"));
		End(dir);
	}

	[Fact]
	public void APaidGemPurchaseAddsTheGems()
	{
		string dir = NewDataDir();
		IABAndroid.pTestPurchasesPaid = true;
		try
		{
			OpenStore(dir, 5);
			sHost.Run("click Bag of Gems");
			sHost.Run("click BtnBuy");
			sHost.Run("wait 1");
			Assert.Contains("TxtGemConter \"555\"", sHost.Run("screen"));
			Assert.Equal(555, PlayerPrefs.GetInt("GEMCOUNT"));
		}
		finally
		{
			IABAndroid.pTestPurchasesPaid = false;
		}
		End(dir);
	}

	// Locked items come first, an unlocked one moves to the end; the all-themes item unlocks every
	// theme; an item costing more than the gems offers the gems tab instead.
	[Fact]
	public void StoreRules()
	{
		string dir = NewDataDir();
		OpenStore(dir, 90);
		sHost.Run("click BtnTabThemes");
		sHost.Run("click Lava");
		sHost.Run("click BtnBuy");
		sHost.Run("click BtnOK");
		Assert.Matches("\"Ice\"(.|\n)*\"Jungle\"(.|\n)*\"City\"(.|\n)*\"All Themes\"(.|\n)*\"Lava\".*\n.*\"Purchased\"", sHost.Run("screen"));

		sHost.Run("click All Themes");
		sHost.Run("click BtnBuy");
		sHost.Run("click BtnOK");
		string screen = sHost.Run("screen");
		Assert.Contains("TxtGemConter \"10\"", screen);
		Assert.DoesNotContain("AniIconGems", screen);
		foreach (string id in new string[] { "2002", "2003", "2004", "2005", "buyallthemes" })
		{
			Assert.True(CommonInventoryDataOffline.pInstance.IsItemPurchased(id), id);
		}

		sHost.Run("click BtnTabRides");
		sHost.Run("click BtnBuy");
		Assert.Contains("\"You dont have enough gems to unlock Turbo Cycle. Buy Gems from Gems store!\"", sHost.Run("screen"));
		sHost.Run("click BtnOK");
		screen = sHost.Run("screen");
		Assert.Contains("TxtItemName \"Handful of Gems\"", screen);
		Assert.Contains("TxtGemConter \"10\"", screen);
		Assert.False(CommonInventoryDataOffline.pInstance.IsItemPurchased("1102"));
		End(dir);
	}
}
