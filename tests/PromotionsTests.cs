using System.IO;
using UnityEngine;
using Xunit;

// The title's promotional message: shown on its frequency, its OK acting on its type.
public class PromotionsTests
{
	[Fact]
	public void ThePromptShowsOnItsFrequencyAndItsOKActs()
	{
		string dir = TestGame.NewDataDir();
		// The shipped message (type 2, Frequency 3) shows on the start and on one return to the
		// title in three (OnLevelReady; the title's counter lives on); OK opens the store.
		GameHost host = TestGame.Start(dir);
		int shown = 0;
		for (int i = 0; i < 3; i++)
		{
			if (i > 0)
			{
				CycleGameManager.pInstance.OnLevelReady();
			}
			if (TestGame.Run(host, "wait 3").Contains("TxtMessage \"New riders and cycles are waiting in the store!\""))
			{
				shown++;
				Assert.Contains("BtnTabGems", TestGame.Run(host, "click BtnOK"));
				host.Run("click BtnClose");
			}
		}
		Assert.Equal(1, shown);

		// A type 1 message from a copy of the data: OK opens its address.
		string content = TestGame.CopyContent(dir);
		string monetization = Path.Combine(content, "Store", "Monetization.xml");
		File.WriteAllText(monetization, File.ReadAllText(monetization).Replace("<actionType>2</actionType><action />", "<actionType>1</actionType><action>http://offers.example/page</action>"));
		host = TestGame.Start(dir, content);
		Assert.Contains("BtnOK", TestGame.Run(host, "wait 3", "log"));
		host.Run("click BtnOK");
		Assert.Contains("OpenURL: http://offers.example/page", host.Run("log"));
		Assert.DoesNotContain("TxtMessage", host.Run("screen"));
		TestGame.End(dir);
	}
}
