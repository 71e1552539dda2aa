// The scene's race part: the start track piece, the themes' track pieces (bundles) with their
// obstacles, shields and power-ups, the cycle with its shot, the cycle's death spin (prefabs), and
// the dialog at the end of a game. The track is a tube of radius Radius around its spline: the
// cycle rides its floor and steers around it; obstacle parts stand at angles around it.
using UnityEngine;

public static class RaceScene
{
	const float Radius = 6;

	public static void Build(CycleGameManager gm)
	{
		// The start piece is short: the first obstacles are laid on the theme piece after it as if it
		// were not there.
		GameObject track = GameObject.CreateAsset("PfTrackStart");
		track.AddComponent<CycleTrack>()._Path = MainScene.Path(track, 2, 0, 2);
		gm._TrackStart = track;
		gm._TrackStartOffset = 2;
		gm._TrackPieceOffset = 200;
		foreach (CycleThemeData theme in gm._TrackPieceData)
		{
			string name = "PfTrack" + theme._Theme;
			theme._TrackURL = "RS_DATA/" + name + ".unity3d/" + name;
			Prefabs.Bundle(name, name, delegate { return BigBossScene.Unlocks(Track(name), theme); });
		}

		gm._CycleDeath = Effect("PfCycleDeath", 2);

		UiEndGameDB end = MainScene.Ui<UiEndGameDB>("PfUiEndGameDB", "EndGameDB");
		end._UiCycleHUD = gm._HUDObject.GetComponent<UiCycleHUD>();
		gm._UiEndGameDB = end;
	}

	// A theme's track piece: 200 long with a sign (a 3D text) at its start, its music, and per
	// difficulty a speed, colours and obstacle sets that come thicker and faster.
	static Object Track(string name)
	{
		GameObject points = Points();
		GameObject[] obstacles =
		{
			Obstacle<CycleObstacle>("Rock", 1, 10, points, 2, 0f),
			Obstacle<CycleObstacle>("Crate", 1, 10, points, 2, -90f, 90f),
			Obstacle<CycleObstacle>("Wall", 2, 20, points, 2, -45f, 0f, 45f),
			Obstacle<CyclePowerUp>("Health", 0, 0, null, 2, 90f),
		};
		GameObject[] shields = { Obstacle<CycleObstacle>("Shield", 3, 5, points, -3, -45f, 0f, 45f) };
		shields[0].GetComponent<CycleObstacle>()._FullDamage = 20;

		GameObject go = GameObject.CreateAsset(name);
		CycleTrack track = go.AddComponent<CycleTrack>();
		track._Path = MainScene.Path(go, 5, 0, 50);
		Text(Child(go, "Sign", new Vector3(8, 3, 0)), name.Substring(7));
		track._TrackMusic = new AudioClip(name + "Music", 60);
		CycleDifficultySettings[] settings = new CycleDifficultySettings[4];
		for (int i = 0; i < settings.Length; i++)
		{
			settings[i] = new CycleDifficultySettings();
			settings[i]._DifficultyMode = (CycleDifficultyMode)i;
			settings[i]._CycleSpeed = 20 + 5 * i;
			settings[i]._Color1 = Color.white;
			settings[i]._Color2 = Color.gray;
			settings[i]._Obstacles = obstacles;
			settings[i]._ObstacleCount = new CycleMinMax();
			settings[i]._ObstacleCount._Min = 1 + i / 2;
			settings[i]._ObstacleCount._Max = 3 + i / 2;
			settings[i]._ObstacleDistance = new CycleMinMax();
			settings[i]._ObstacleDistance._Min = 30 - 3 * i;
			settings[i]._ObstacleDistance._Max = 60 - 5 * i;
			settings[i]._Shields = shields;
			settings[i]._ShieldChance = 20 + 10 * i;
			settings[i]._ShieldCount = new CycleMinMax();
			settings[i]._ShieldCount._Min = 1;
			settings[i]._ShieldCount._Max = 1 + i / 2;
			settings[i]._SetsBetweenContent = 10 - i / 2;
		}
		track._EasySettings = settings[0];
		track._MediumSettings = settings[1];
		track._HardSettings = settings[2];
		track._HyperSettings = settings[3];
		return go;
	}

	// An effect (death spin, explosion): a still projectile that goes after its life time.
	public static GameObject Effect(string name, float lifeTime)
	{
		GameObject go = GameObject.CreateAsset(name);
		go.AddComponent<CycleProjectile>()._LifeTime = lifeTime;
		return go;
	}

	// The label that floats up with the points scored (a 3D text).
	public static GameObject Points()
	{
		GameObject go = Text(GameObject.CreateAsset("PfPoints"), "");
		go.AddComponent<CyclePoints>()._Speed = 2;
		return go;
	}

	// A part of a prefab.
	public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = GameObject.CreateAsset(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	// A 3D text on the object.
	public static GameObject Text(GameObject go, string text)
	{
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>().text = text;
		return go;
	}

	// An obstacle (or power-up) of one part per angle, 6 long; each part is a trigger box 4 deep
	// along the track at z, on the floor at its angle, with a 3D text of its name as its art. The
	// damage of riding into a part: 50, or 25 once it has been shot.
	public static GameObject Obstacle<T>(string name, int hitPoints, int points, GameObject pointText, float z, params float[] angles) where T : CycleBaseObstacle
	{
		GameObject go = GameObject.CreateAsset("Pf" + name);
		T obstacle = go.AddComponent<T>();
		obstacle._Length = 6;
		obstacle._PointText = pointText;
		obstacle._Obstacles = new Transform[angles.Length];
		for (int i = 0; i < angles.Length; i++)
		{
			Quaternion roll = Quaternion.AngleAxis(angles[i], Vector3.forward);
			GameObject part = Child(go, name, roll * new Vector3(0, 1 - Radius, z));
			part.transform.localRotation = roll;
			BoxCollider box = part.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(2, 2, 4);
			Text(part, name.ToUpper());
			obstacle._Obstacles[i] = part.transform;
		}
		CycleObstacle hit = obstacle as CycleObstacle;
		if (hit != null)
		{
			hit._HitPoints = hitPoints;
			hit._Points = points;
			hit._FullDamage = 50;
			hit._PartialDamage = 25;
		}
		CyclePowerUp powerUp = obstacle as CyclePowerUp;
		if (powerUp != null)
		{
			powerUp._Health = 25;
		}
		return go;
	}

	// The cycle (bundle PfCycleStandard): the model that rolls on the floor, its collider (on the
	// root, turning with it) and the rider's weapon with its shot.
	public static Object Cycle()
	{
		GameObject go = GameObject.CreateAsset("PfCycleStandard");
		CycleController cc = go.AddComponent<CycleController>();
		cc._Cycle = Child(go, "Cycle", new Vector3(0, -Radius, 0));
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.75f - Radius, 0);
		box.size = new Vector3(1.5f, 1.5f, 2);
		cc._CameraOffset = new Vector3(0, 3, -8);
		GameObject shot = GameObject.CreateAsset("PfShot");
		CycleProjectile projectile = shot.AddComponent<CycleProjectile>();
		projectile.Speed = 70;
		projectile._LifeTime = 1.5f;
		SphereCollider sphere = shot.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.center = new Vector3(0, 1 - Radius, 0);
		CycleShooting weapon = new CycleShooting();
		weapon._Projectile = shot;
		weapon._ProjectileStartOffset = new Vector3(0, 0, 2);
		weapon._WeaponID = 3001;
		cc._Weapons = new CycleShooting[] { weapon };
		cc._WeaponModes = new CycleWeaponModeUnlockData[] { new CycleWeaponModeUnlockData { _ShotName = "Single Shot" }, new CycleWeaponModeUnlockData { _ShotName = "Double Shot" }, new CycleWeaponModeUnlockData { _ShotName = "Triple Shot" } };
		return go;
	}
}
