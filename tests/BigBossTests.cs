using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The big boss: a fight to the theme change, and its rules (the boss every N monsters, the
// difficulty step, the unlocks kept, the end dialog once every theme is bought).
public class BigBossTests
{
	// Every question of the round on the screen right; returns the screen.
	static string AnswerAll(GameHost host, string screen)
	{
		for (int i = 0; i < 10; i++)
		{
			screen = MonsterTests.Answer(host, screen, true);
		}
		return screen;
	}

	// The rest of the fight (its two later maths rounds) and the result dialog, whose bonus points
	// are added to the score; returns the screen of the dialog that follows it.
	static string EndFight(GameHost host)
	{
		for (int i = 0; i < 2; i++)
		{
			AnswerAll(host, MonsterTests.RideToMonster(host));
		}
		UiCycleHUD hud = CycleGameManager.pInstance._HUDObject.GetComponent<UiCycleHUD>();
		int score = hud.GetScore();
		string screen = TestGame.Run(host, "wait 5");
		Assert.Contains("TxtTitle \"Level Up!\"", screen);
		Assert.Equal(score + int.Parse(Regex.Match(screen, "TxtBonusPoints \"(\\d+)\"").Groups[1].Value), hud.GetScore());
		return TestGame.Run(host, "wait 3");
	}

	[Fact]
	public void ABossFightEndsWithTheUnlockAndRidesOnThroughTheTunnel()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = RaceTests.StartRace(dir);
		CycleGameManager gm = CycleGameManager.pInstance;
		UiCycleHUD hud = gm._HUDObject.GetComponent<UiCycleHUD>();
		gm._ContentSettings._MonstersToLevelUp = 1;
		AnswerAll(host, MonsterTests.RideToMonster(host));

		// The boss asks its questions, then fires behind the info panel, then without it.
		string screen = MonsterTests.RideToMonster(host);
		Assert.Contains("TextMesh BigBoss \"BIG BOSS\"", screen);
		Assert.Contains("AniScRapidFireInfo", AnswerAll(host, screen));
		Assert.Equal(100, hud.GetHealth());
		Assert.DoesNotContain("AniScRapidFireInfo", TestGame.Run(host, "wait 15"));
		bool bullets = false;
		for (int i = 0; i < 30 && hud.GetHealth() == 100; i++)
		{
			bullets |= TestGame.Run(host, "wait 0.5").Contains("TextMesh Bullet");
		}
		Assert.True(bullets);
		Assert.True(hud.GetHealth() < 100);

		// Shot back, it is hit.
		CycleMonster boss = GameObject.Find("BigBoss").transform.parent.GetComponent<CycleMonster>();
		host.Run("click BtnShoot");
		for (int i = 0; i < 30 && boss._State != CycleMonsterState.GET_DAMAGE; i++)
		{
			host.Run("frames 1");
		}
		Assert.Equal(CycleMonsterState.GET_DAMAGE, boss._State);

		screen = EndFight(host);
		Assert.Contains("TxtUnlockedWeapon \"Great job Cadet! Keep blasting!\"", screen);
		Assert.Contains("TxtUnlockedFireShots \"Double Shot\"", screen);
		host.Run("log");

		// OK: the tunnel, then the theme's next piece with its music, and the race goes on.
		Assert.Contains("TextMesh Tunnel \"TUNNEL\"", TestGame.Run(host, "click BtnOK", "wait 1"));
		Assert.Equal(CycleGameState.THEME_TRANSITION, gm.CurrentState);
		Assert.Contains("play TunnelMusic", host.Run("log"));
		TestGame.Run(host, "wait 10");
		Assert.Contains("play PfTrackSPACEMusic", host.Run("log"));
		Assert.Equal(CycleGameState.NORMAL, gm.CurrentState);
		TestGame.End(dir);
	}

	[Fact]
	public void TheBossComesEveryNthMonsterStepsTheDifficultyUpAndItsUnlocksAreKept()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = RaceTests.StartRace(dir);
		CycleGameManager gm = CycleGameManager.pInstance;
		gm._ContentSettings._MonstersToLevelUp = 2;
		gm._NumOfLevelsToChangeDifficulty = 1;
		gm._TrackPieceData[0]._Track.GetComponent<CycleTrack>()._WeaponIdToUnlock = 3002;

		// Two monsters, then the boss; its weapon and shot mode unlocked.
		for (int i = 0; i < 2; i++)
		{
			string monster = MonsterTests.RideToMonster(host);
			Assert.Contains("\"MINI BOSS\"", monster);
			AnswerAll(host, monster);
		}
		string screen = MonsterTests.RideToMonster(host);
		Assert.Contains("\"BIG BOSS\"", screen);
		AnswerAll(host, screen);
		screen = EndFight(host);
		Assert.Contains("TxtUnlockedWeapon \"Frost Cannon\"", screen);
		Assert.Contains("ImgUnlockedWeapon [IcoWeaponFrost]", screen);
		Assert.Contains("TxtUnlockedFireShots \"Double Shot\"", screen);

		// The next theme is a step harder (faster), and the count of monsters starts again.
		TestGame.Run(host, "click BtnOK", "wait 12");
		Assert.Equal(25f, gm._CycleController.Speed);
		Assert.Contains("\"MINI BOSS\"", MonsterTests.RideToMonster(host));

		// After a restart the unlocks are kept; with every theme bought, the end dialog follows the
		// next boss and offers a guest the registration.
		PlayerPrefs.SetString("PURCHASED_ITEMS", "2001,2002,2003,2004,2005");
		host = RaceTests.StartRace(dir);
		gm = CycleGameManager.pInstance;
		Assert.NotNull(CommonInventoryDataOffline.pInstance.FindItem(3002));
		Assert.Equal("Double Shot", gm._CycleController.GetCurWeaponModeData()._ShotName);
		gm._ContentSettings._MonstersToLevelUp = 1;
		gm._TrackPieceData[0]._Track.GetComponent<CycleTrack>()._WeaponIdToUnlock = 3003;
		AnswerAll(host, MonsterTests.RideToMonster(host));
		AnswerAll(host, MonsterTests.RideToMonster(host));
		screen = EndFight(host);
		Assert.Contains("TxtUnlockedWeapon \"Magma Launcher\"", screen);
		Assert.Contains("ImgUnlockedWeapon [IcoWeaponMagma]", screen);
		Assert.Contains("TxtUnlockedFireShots \"Triple Shot\"", screen);
		Assert.Contains("BtnRegister \"Register now and get 100 credits and the Double Shot!\"", screen);
		Assert.Contains("TxtRegEmail", TestGame.Run(host, "click BtnRegister"));
		TestGame.End(dir);
	}
}
