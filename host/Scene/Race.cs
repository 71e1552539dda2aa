// The scene's race part: the start track piece, the themes' track pieces (bundles) and the cycle's
// death spin (prefabs), and the dialog at the end of a game.
using UnityEngine;

public static class RaceScene
{
	public static void Build(CycleGameManager gm)
	{
		GameObject track = GameObject.CreateAsset("PfTrackStart");
		track.AddComponent<CycleTrack>()._Path = MainScene.Path(track, 5, 0, 50);
		gm._TrackStart = track;
		gm._TrackStartOffset = 200;
		gm._TrackPieceOffset = 200;
		foreach (CycleThemeData theme in gm._TrackPieceData)
		{
			string name = "PfTrack" + theme._Theme;
			theme._TrackURL = "RS_DATA/" + name + ".unity3d/" + name;
			Prefabs.Bundle(name, name, delegate { return Track(name); });
		}

		GameObject death = GameObject.CreateAsset("PfCycleDeath");
		death.AddComponent<CycleProjectile>()._LifeTime = 2;
		gm._CycleDeath = death;

		UiEndGameDB end = MainScene.Ui<UiEndGameDB>("PfUiEndGameDB", "EndGameDB");
		end._UiCycleHUD = gm._HUDObject.GetComponent<UiCycleHUD>();
		gm._UiEndGameDB = end;
	}

	// A theme's track piece: 200 long with a sign (a 3D text) at its start, its music, a speed and
	// colours per difficulty; its obstacle sets are empty.
	static Object Track(string name)
	{
		GameObject go = GameObject.CreateAsset(name);
		CycleTrack track = go.AddComponent<CycleTrack>();
		track._Path = MainScene.Path(go, 5, 0, 50);
		GameObject sign = GameObject.CreateAsset("Sign");
		sign.transform.parent = go.transform;
		sign.transform.position = new Vector3(8, 3, 0);
		sign.AddComponent<MeshRenderer>();
		sign.AddComponent<TextMesh>().text = name.Substring(7);
		track._TrackMusic = new AudioClip(name + "Music", 60);
		CycleDifficultySettings[] settings = new CycleDifficultySettings[4];
		for (int i = 0; i < settings.Length; i++)
		{
			settings[i] = new CycleDifficultySettings();
			settings[i]._DifficultyMode = (CycleDifficultyMode)i;
			settings[i]._CycleSpeed = 10 + 2 * i;
			settings[i]._Color1 = Color.white;
			settings[i]._Color2 = Color.gray;
			settings[i]._Obstacles = new GameObject[0];
			settings[i]._ObstacleCount = new CycleMinMax();
			settings[i]._ObstacleDistance = new CycleMinMax();
			settings[i]._ObstacleDistance._Min = 30;
			settings[i]._ObstacleDistance._Max = 60;
			settings[i]._Shields = new GameObject[0];
			settings[i]._ShieldCount = new CycleMinMax();
			settings[i]._SetsBetweenContent = 3;
		}
		track._EasySettings = settings[0];
		track._MediumSettings = settings[1];
		track._HardSettings = settings[2];
		track._HyperSettings = settings[3];
		return go;
	}

	// The cycle (bundle PfCycleStandard): the model that rolls and the rider's weapon.
	public static Object Cycle()
	{
		GameObject go = GameObject.CreateAsset("PfCycleStandard");
		CycleController cc = go.AddComponent<CycleController>();
		cc._Cycle = GameObject.CreateAsset("Cycle");
		cc._Cycle.transform.parent = go.transform;
		cc._CameraOffset = new Vector3(0, 3, -8);
		CycleShooting weapon = new CycleShooting();
		weapon._WeaponID = 3001;
		cc._Weapons = new CycleShooting[] { weapon };
		cc._WeaponModes = new CycleWeaponModeUnlockData[] { new CycleWeaponModeUnlockData { _ShotName = "Single Shot" }, new CycleWeaponModeUnlockData { _ShotName = "Double Shot" }, new CycleWeaponModeUnlockData { _ShotName = "Triple Shot" } };
		return go;
	}
}
