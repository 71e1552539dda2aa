// The scene's race part: the start track piece and the cycle's death spin (prefabs), and the dialog
// at the end of a game.
using UnityEngine;

public static class RaceScene
{
	public static void Build(CycleGameManager gm)
	{
		GameObject track = GameObject.CreateAsset("PfTrackStart");
		track.AddComponent<CycleTrack>()._Path = MainScene.Path(track, 5, 0, 50);
		gm._TrackStart = track;

		GameObject death = GameObject.CreateAsset("PfCycleDeath");
		death.AddComponent<CycleProjectile>()._LifeTime = 2;
		gm._CycleDeath = death;

		UiEndGameDB end = MainScene.Ui<UiEndGameDB>("PfUiEndGameDB", "EndGameDB");
		end._UiCycleHUD = gm._HUDObject.GetComponent<UiCycleHUD>();
		gm._UiEndGameDB = end;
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
		cc._WeaponModes = new CycleWeaponModeUnlockData[] { new CycleWeaponModeUnlockData() };
		return go;
	}
}
