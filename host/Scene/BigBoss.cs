// The scene's big-boss part: the themes' big bosses (bundles PfBigBoss<Theme>: a mini monster's body
// and arms with the boss's action sequence, a body the rider's shots hit, and its bullets), the
// tunnel between themes (a bundle), the theme and weapon of each theme's track piece, the
// unlocked-weapon dialog and the big boss's end dialog (a prefab).
using UnityEngine;

public static class BigBossScene
{
	public static void Build(CycleGameManager gm)
	{
		gm._UiUnlocked = MainScene.Ui<UiUnlocked>("PfUiUnlocked", "Unlocked");
		UiBigBossEndDB end = MainScene.UiPrefab<UiBigBossEndDB>("PfUiBigBossEndDB", "BigBossEndDB");
		end._Sound = new AudioClip("BigBossEndSound", 2);
		gm._BigBossEndDBPrefab = end.gameObject;

		gm._TrackTransitionURL = "RS_DATA/PfTrackTransition.unity3d/PfTrackTransition";
		Prefabs.Bundle("PfTrackTransition", "PfTrackTransition", Tunnel);
		foreach (CycleThemeData theme in gm._TrackPieceData)
		{
			string t = theme._Theme.ToString();
			string name = "PfBigBoss" + t[0] + t.Substring(1).ToLower();
			Prefabs.Bundle(name, name, delegate { return Boss(name); });
		}
	}

	// A theme's track piece knows its theme's item and the weapon its big boss unlocks.
	public static Object Unlocks(Object piece, CycleThemeData theme)
	{
		CycleTrack track = ((GameObject)piece).GetComponent<CycleTrack>();
		track._CurThemeItemId = theme._InventoryID;
		track._WeaponIdToUnlock = theme._WeaponID;
		return piece;
	}

	// Maths, rapid fire, maths, rapid fire, the last maths (its defeat plays), the escape; a
	// rapid fire lasts 15 s. Its bullets ride the tube's floor.
	static Object Boss(string name)
	{
		GameObject go = (GameObject)MonsterScene.MiniBoss(name);
		CycleMonster boss = go.GetComponent<CycleMonster>();
		boss._Type = CycleMonsterType.BIG_BOSS;
		boss._Eye.name = "BigBoss";
		boss._Eye.GetComponent<TextMesh>().text = "BIG BOSS";
		CycleMonsterActions[] actions = { CycleMonsterActions.MATH, CycleMonsterActions.RAPID_FIRE, CycleMonsterActions.MATH,
			CycleMonsterActions.RAPID_FIRE, CycleMonsterActions.MATH, CycleMonsterActions.ESCAPE };
		boss._ActionSequense = new CycleMonsterActionData[actions.Length];
		for (int i = 0; i < actions.Length; i++)
		{
			boss._ActionSequense[i] = new CycleMonsterActionData();
			boss._ActionSequense[i]._Action = actions[i];
			boss._ActionSequense[i]._TimeDuration = actions[i] == CycleMonsterActions.RAPID_FIRE ? 15 : 0;
		}
		// Behind the arms, across the tube, so that answer taps still find the arms first.
		BoxCollider body = go.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 0, 3);
		body.size = new Vector3(14, 14, 1);

		GameObject bullet = GameObject.CreateAsset("PfBossBullet");
		bullet.AddComponent<CycleMonsterProjectile>()._AngularSpeed = 90;
		SphereCollider sphere = bullet.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.center = new Vector3(0, -5, 0);
		RaceScene.Text(RaceScene.Child(bullet, "Bullet", sphere.center), "*");
		boss._ShootingData._Projectile = bullet;
		return go;
	}

	// As long as a track piece, with its music and a sign every 50.
	static Object Tunnel()
	{
		GameObject go = GameObject.CreateAsset("PfTrackTransition");
		CycleTrack track = go.AddComponent<CycleTrack>();
		track._Path = MainScene.Path(go, 5, 0, 50);
		track._TrackMusic = new AudioClip("TunnelMusic", 10);
		for (int z = 25; z < 200; z += 50)
		{
			RaceScene.Text(RaceScene.Child(go, "Tunnel", new Vector3(0, 3, z)), "TUNNEL");
		}
		return go;
	}
}
