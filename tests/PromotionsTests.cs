using System;
using System.IO;
using UnityEngine;
using Xunit;

// The title's promotional message: shown on its frequency, its OK acting on its type.
public class PromotionsTests
{
	static GameHost sHost;

	// A start returns to the title (OnLevelReady) and waits past the message's delay; the title's
	// counter lives on from start to start. Returns the screen.
	static string Return()
	{
		sHost = GameHost.Start();
		sHost.Run("wait 3");
		return sHost.Run("screen");
	}

	[Fact]
	public void ThePromptShowsOnItsFrequencyAndItsOKActs()
	{
		string dir = Path.Combine(Path.GetTempPath(), "promo-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dir, "saved"));
		// A game that quit from the exit dialog (another test) leaves it marked open.
		UiExitGameDB._IsExitDBOpen = false;
		// The shipped message (type 2, Frequency 3) shows on one return in three; OK opens the store.
		int shown = 0;
		for (int i = 0; i < 3; i++)
		{
			if (Return().Contains("TxtMessage \"New riders and cycles are waiting in the store!\""))
			{
				shown++;
				sHost.Run("click BtnOK");
				Assert.Contains("BtnTabGems", sHost.Run("screen"));
			}
		}
		Assert.Equal(1, shown);

		// A type 1 message from a copy of the data: OK opens its address.
		string content = Path.Combine(dir, "content");
		foreach (string file in Directory.GetFiles(Application.dataPath, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(content, Path.GetRelativePath(Application.dataPath, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		string monetization = Path.Combine(content, "Store", "Monetization.xml");
		File.WriteAllText(monetization, File.ReadAllText(monetization).Replace("<actionType>2</actionType><action />", "<actionType>1</actionType><action>http://offers.example/page</action>"));
		Environment.SetEnvironmentVariable("GAME_CONTENT_DIR", content);
		try
		{
			string screen = Return();
			for (int i = 1; i < 3 && !screen.Contains("BtnOK"); i++)
			{
				screen = Return();
			}
			Assert.Contains("BtnOK", screen);
			sHost.Run("log");
			sHost.Run("click BtnOK");
			Assert.Contains("OpenURL: http://offers.example/page", sHost.Run("log"));
			Assert.DoesNotContain("TxtMessage", sHost.Run("screen"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_CONTENT_DIR", null);
		}
		PlayerLoop.Reset();
		Directory.Delete(dir, true);
	}
}
