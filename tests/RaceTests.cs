using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The race: a race to game over, and its rules (hit points and damage, power-up health, lives and
// respawn, track pieces appended and removed).
public class RaceTests
{
	// Starts the game with the tutorial done and a race of the first lesson, past its count-down.
	internal static GameHost StartRace(string dir, string content = null)
	{
		Application.persistentDataPath = dir;
		PlayerPrefs.SetString("TUTORIALS", "BlasterCycle");
		GameHost host = TestGame.Start(dir, content);
		TestGame.Run(host, "wait 3", "click BtnClose", "click BtnPlay", "click Multiply by 2 to 5", "wait 6");
		return host;
	}

	static int Score(string screen)
	{
		return int.Parse(Regex.Match(screen, "TxtScore \"(\\d+)\"").Groups[1].Value);
	}

	// Puts the only obstacle of the track (the others go) 40 ahead of the rider: one of the theme's
	// obstacles, by name (once the piece ahead is there).
	static CycleBaseObstacle Place(GameHost host, string name)
	{
		CycleGameManager gm = CycleGameManager.pInstance;
		while (gm._TrackList.Count < 2)
		{
			host.Run("frames 1");
		}
		foreach (CycleBaseObstacle other in gm._ObstacleList)
		{
			Object.Destroy(other.gameObject);
		}
		gm._ObstacleList.Clear();
		CycleTrack track = gm._TrackList[0];
		foreach (GameObject prefab in track._EasySettings._Obstacles)
		{
			if (prefab.name == name)
			{
				CycleBaseObstacle obstacle = ((GameObject)Object.Instantiate(prefab)).GetComponent<CycleBaseObstacle>();
				obstacle.Setup(gm._CycleController.CurrentPos + 40, track, gm._TrackList[1]);
				obstacle._DeleteDistance = float.MaxValue;
				gm._ObstacleList.Add(obstacle);
				return obstacle;
			}
		}
		return null;
	}

	[Fact]
	public void ARaceRunsToGameOverAndTheEndDialogShowsItsScore()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = StartRace(dir);
		int score = Score(TestGame.Run(host, "click BtnBlasts"));
		Assert.True(score > 0);

		string screen = "";
		for (int i = 0; i < 40 && !screen.Contains("TxtScoreNum"); i++)
		{
			screen = TestGame.Run(host, "wait 5");
		}
		Assert.Contains("TxtScoreNum \"" + score + "\"", screen);
		Assert.Contains("TxtAccuracyPct \"0%\"", screen);
		Assert.Equal(3, Regex.Matches(host.Run("log"), "audio: play DeathSound").Count);

		Assert.Contains("BtnPlay", TestGame.Run(host, "click BtnOK", "wait 1"));
		Assert.Equal(score, HighScoreList.GetHighScores().HighScoreData[0].HighScore);
		TestGame.End(dir);
	}

	[Fact]
	public void ShotsCrashesAndPowerUpsFollowTheRulesAndALostLifeRespawns()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = StartRace(dir);
		CycleGameManager gm = CycleGameManager.pInstance;
		UiCycleHUD hud = gm._HUDObject.GetComponent<UiCycleHUD>();

		// A wall part takes two shots; destroyed, it scores its points; the rider passes its lane.
		Transform part = Place(host, "PfWall")._Obstacles[1];
		host.Run("click BtnShoot");
		Assert.Equal(0, Score(TestGame.Run(host, "wait 0.5")));
		Assert.False(part == null);
		host.Run("click BtnShoot");
		Assert.Equal(20, Score(TestGame.Run(host, "wait 0.5")));
		Assert.True(part == null);
		host.Run("wait 2");
		Assert.Equal(100, hud.GetHealth());

		// Riding into a part once shot costs the partial damage, into a whole one the full damage.
		Place(host, "PfWall");
		TestGame.Run(host, "click BtnShoot", "wait 3");
		Assert.Equal(75, hud.GetHealth());
		Place(host, "PfRock");
		host.Run("wait 3");
		Assert.Equal(25, hud.GetHealth());
		Assert.Contains("AniScHealthBar [AniScHealthBar] 190,30 40x20", host.Run("screen"));

		// The power-up stands a quarter turn round: steered there, the rider takes its health.
		TestGame.Run(host, "tilt 1", "frames 15", "tilt 0");
		Assert.Equal(90f, gm._CycleController.pRotation, 2);
		Place(host, "PfHealth");
		host.Run("wait 3");
		Assert.Equal(50, hud.GetHealth());

		// At no health the rider crashes: a life less, then full health and riding again.
		TestGame.Run(host, "tilt -1", "frames 15", "tilt 0");
		Place(host, "PfRock");
		host.Run("wait 2.2");
		Assert.Equal(CycleGameState.DEATH_SPIN, gm.CurrentState);
		Assert.Equal(0f, gm._CycleController.Speed);
		Assert.Contains("TxtLives \"2\"", TestGame.Run(host, "wait 2.5"));
		Assert.Equal(CycleGameState.NORMAL, gm.CurrentState);
		Assert.Equal(100, hud.GetHealth());
		Assert.True(gm._CycleController.Speed > 0);
		TestGame.End(dir);
	}

	[Fact]
	public void TrackPiecesAreAppendedAheadAndRemovedBehind()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = StartRace(dir);
		CycleGameManager gm = CycleGameManager.pInstance;
		CycleTrack first = gm._TrackList[0];
		CycleTrack second = gm._TrackList[1];
		Assert.Equal(2, gm._TrackList.Count);

		for (int i = 0; i < 40 && gm._TrackList[0] == first; i++)
		{
			host.Run("wait 0.5");
		}
		host.Run("wait 0.5");
		Assert.True(first == null);
		Assert.Equal(2, gm._TrackList.Count);
		Assert.Same(second, gm._TrackList[0]);
		Assert.Equal(second.transform.position.z + 200, gm._TrackList[1].transform.position.z);
		foreach (CycleBaseObstacle obstacle in gm._ObstacleList)
		{
			Assert.True(obstacle._DeleteDistance + 1 >= gm._TotalDistance);
		}
		TestGame.End(dir);
	}
}
