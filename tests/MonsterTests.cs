using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The monster: beating one, and the branches of its round (a wrong answer, the time running out
// with too few right answers, a whole round of right answers); a theme without its settings.
public class MonsterTests
{
	// Rides at the top of the track (clear of the obstacles) until the monster asks its question;
	// returns the screen.
	internal static string RideToMonster(GameHost host)
	{
		if (CycleGameManager.pInstance._CycleController.pRotation == 0)
		{
			TestGame.Run(host, "tilt 1", "frames 30", "tilt 0");
		}
		string screen = "";
		for (int i = 0; i < 90 && !Regex.IsMatch(screen, "TxtQuestion \"\\d+ x \\d+ =\""); i++)
		{
			screen = TestGame.Run(host, "wait 1");
		}
		return screen;
	}

	// Taps the right answer of the question on the screen (or a wrong one), once its arm has grown
	// back; returns the screen.
	internal static string Answer(GameHost host, string screen, bool right)
	{
		Match q = Regex.Match(screen, "TxtQuestion \"(\\d+) x (\\d+) =");
		string answer = (int.Parse(q.Groups[1].Value) * int.Parse(q.Groups[2].Value)).ToString();
		for (int i = 0; i < 10; i++)
		{
			foreach (Match m in Regex.Matches(screen, "TextMesh Answer\\(Clone\\) \"(\\d+)\" (\\d+),(\\d+)"))
			{
				if ((m.Groups[1].Value == answer) == right)
				{
					return TestGame.Run(host, "tap " + m.Groups[2].Value + " " + m.Groups[3].Value);
				}
			}
			screen = TestGame.Run(host, "wait 0.5");
		}
		return null;
	}

	[Fact]
	public void BeatingAMonsterShowsItsResultAndTheRaceGoesOn()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = RaceTests.StartRace(dir);
		string screen = RideToMonster(host);
		Assert.InRange(int.Parse(Regex.Match(screen, "TxtTimer \"(\\d+)\"").Groups[1].Value), 37, 40);
		Assert.Contains("TxtQuestion \"0/3\"", screen);
		Assert.Equal(4, Regex.Matches(screen, "TextMesh Answer\\(Clone\\) \"\\d+\"").Count);
		for (int i = 1; i <= 3; i++)
		{
			screen = Answer(host, screen, true);
			Assert.Contains("TxtQuestion \"" + i + "/3\"", screen);
			Assert.Contains("TxtScore \"" + 10 * i + "\"", screen);
		}

		for (int i = 0; i < 60 && !screen.Contains("TxtTitle"); i++)
		{
			screen = TestGame.Run(host, "wait 1");
		}
		Assert.Contains("TxtTitle \"Monster Beaten!\"", screen);
		Assert.Contains("TxtBlasts \"0\"", screen);
		Assert.Contains("TxtCorrectAns \"3\"", screen);
		Assert.Contains("TxtBonusPoints \"100\"", screen);
		Assert.DoesNotContain("TextMesh Answer", screen);
		Assert.Contains("audio: play BossDefeatSound", host.Run("log"));

		screen = TestGame.Run(host, "wait 6");
		Assert.DoesNotContain("TxtTitle", screen);
		Assert.Contains("TxtScore \"130\"", screen);
		CycleGameManager gm = CycleGameManager.pInstance;
		Assert.Equal(CycleGameState.NORMAL, gm.CurrentState);
		Assert.Equal(20f, gm._CycleController.Speed);
		TestGame.End(dir);
	}

	[Fact]
	public void AWrongAnswerTheTimeRunningOutAndAWholeRoundRight()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = RaceTests.StartRace(dir);
		CycleGameManager gm = CycleGameManager.pInstance;
		UiCycleHUD hud = gm._HUDObject.GetComponent<UiCycleHUD>();

		// A wrong answer costs health; the right one is shown (answers wait) before the next question.
		string asked = RideToMonster(host);
		string question = Regex.Match(asked, "TxtQuestion \"(\\d+ x \\d+ =)\"").Groups[1].Value;
		string screen = Answer(host, asked, false);
		Assert.Equal(66, hud.GetHealth());
		Assert.Matches("TxtQuestion \"" + question + " \\d+\"", screen);
		Assert.Contains("AnswerHighlight", screen);
		Assert.Contains("TxtScore \"0\"", Answer(host, asked, true));
		screen = TestGame.Run(host, "wait 3");
		Assert.DoesNotContain("AnswerHighlight", screen);

		// Time runs out with one right answer of three: the health drains and a life goes.
		screen = Answer(host, screen, true);
		for (int i = 0; i < 40 && gm.CurrentState != CycleGameState.DEATH_SPIN; i++)
		{
			host.Run("wait 1");
		}
		Assert.Equal(0, hud.GetHealth());
		screen = TestGame.Run(host, "wait 5");
		Assert.Contains("TxtLives \"2\"", screen);
		Assert.DoesNotContain("TxtBonusPoints", screen);
		Assert.Equal(CycleGameState.NORMAL, gm.CurrentState);

		// The next monster: every question right ends the round at once; the lesson is mastered.
		screen = RideToMonster(host);
		for (int i = 0; i < 10; i++)
		{
			screen = Answer(host, screen, true);
		}
		Assert.Contains("TxtTitle \"Brilliant!\"", screen);
		Assert.Contains("TxtBlasts \"2\"", screen);
		Assert.Equal("1:101", PlayerPrefs.GetString("MasteredLessons"));
		TestGame.End(dir);
	}

	// A theme with no mini monster settings skips its monster when one is due; the race rides on.
	[Fact]
	public void AThemeWithoutMonsterSettingsSkipsItsMonster()
	{
		string dir = TestGame.NewDataDir();
		string content = TestGame.CopyContent(dir);
		string settings = Path.Combine(content, "Settings", "CycleMonsterSettings.xml");
		File.WriteAllText(settings, Regex.Replace(File.ReadAllText(settings), "<CycleMonsterSettings><Theme>SPACE</Theme><DifficultyMode>\\w+</DifficultyMode><BossType>MINI_BOSS</BossType>.*?</CycleMonsterSettings>", "", RegexOptions.Singleline));
		GameHost host = RaceTests.StartRace(dir, content);
		host.Run("log");
		string screen = TestGame.Run(host, "tilt 1", "frames 30", "tilt 0", "wait 30");
		string log = host.Run("log");
		Assert.Contains("In LoadMonsterDynamic(), mCurrMonsterSettings:", log);
		Assert.DoesNotContain("Exception", log);
		Assert.DoesNotContain("TxtQuestion", screen);
		Assert.Equal(CycleGameState.NORMAL, CycleGameManager.pInstance.CurrentState);
		TestGame.End(dir);
	}
}
