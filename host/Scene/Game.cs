// The scene's game part: the game manager (with the intro), the camera on its intro path, the
// level's readiness object, the sound pools, cursor, texture swapper, back key and plugin listeners.
using UnityEngine;

public static class GameScene
{
	/// <summary>
	/// Must run before the other scene builders: MonsterScene writes into _ContentSettings, and
	/// RaceScene, MonsterScene and BigBossScene loop over _TrackPieceData, all of which are filled
	/// in here.
	/// </summary>
	public static CycleGameManager Build()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		// The intro path has 4 points at z = -30, -20, -10 and 0; the camera starts level with the
		// first of them.
		cam.AddComponent<SplineControl>()._Path = MainScene.Path(new GameObject("IntroPath"), 4, -30, 10);
		cam.transform.position = new Vector3(0, 3, -30);

		GameObject go = new GameObject("GameManager");
		CycleGameManager gm = go.AddComponent<CycleGameManager>();
		// The intro sits on the manager's object and moves the main camera at speed 15.
		CycleIntro ci = go.AddComponent<CycleIntro>();
		ci._Camera = cam.transform;
		ci._Speed = 15;

		gm._Lives = 3;
		gm._InitHealthNum = 100;
		gm._InitBlasts = 3;
		gm._CycleDeathSpinTime = 1;
		gm._CycleDeathSpinSpeed = 720;
		gm._CycleDeathRespawnTime = 1;
		gm._ContentSettings = new CycleContentSettings();
		gm._ContentSettings._CycleSpeed = 10;
		gm._ContentSettings._CycleBrakeTime = 2;
		gm._ContentSettings._CameraOffset = new Vector3(0, 4, -12);
		gm._ContentSettings._MonsterDistance = 40;
		gm._ContentSettings._BigBossDistance = 60;
		gm._ContentSettings._MonstersToLevelUp = 3;
		// 3001 is the first weapon ID, the same as the cycle's default weapon and the first
		// theme's weapon (3001 + 0).
		gm._DefaultAwardedItems = new int[] { 3001 };
		gm._UseMonsterSettingsXML = true;
		gm._MonsterSettingsXML = "RS_DATA/Settings/CycleMonsterSettings.xml";
		gm._LessonDataSettingsXML = "RS_DATA/Settings/CycleLessonData.xml";
		gm._MaskTexture = new Texture2D("Mask", 4, 4);
		gm._MenuMusic = new AudioClip("MenuMusic", 60);
		gm._DeathSound = new AudioClip("DeathSound", 1);
		gm._GameOverSound = new AudioClip("GameOverSound", 2);
		gm._CycleGoSound = new AudioClip("CycleGoSound", 1);
		gm._BossDefeatSound = new AudioClip("BossDefeatSound", 2);
		gm._SyncErrMsg = new LocaleString("Your credits could not be synced. Please try again later.");
		gm._RegMsgBonusGeneric = new LocaleString("Thanks for registering! Your bonus:");
		gm._TxtCredits = new LocaleString("Credits: ");
		gm._GuestPlayerName = new LocaleString("Guest");

		string[] themes = { "Space", "Ice", "Lava", "Jungle", "City" };
		gm._TrackPieceData = new CycleThemeData[themes.Length];
		for (int i = 0; i < themes.Length; i++)
		{
			CycleThemeData t = new CycleThemeData();
			// The array index becomes the CycleThemes value, so theme i is enum value i; for
			// example, Lava (i = 2) gets inventory ID 2003, weapon 3003 and store ID "theme_lava".
			t._Theme = (CycleThemes)i;
			t._Title = new LocaleString(themes[i]);
			t._Icon = new Texture2D("IcoTheme" + themes[i], 64, 64);
			t._InventoryID = 2001 + i;
			t._AppStoreID = "theme_" + themes[i].ToLower();
			t._WeaponID = 3001 + i;
			gm._TrackPieceData[i] = t;
		}
		gm._UnlockAllThemes = new AppStoreItem();
		gm._UnlockAllThemes._AppStoreID = "buyallthemes";
		// The store ID and the inventory ID are the same string.
		gm._UnlockAllThemes._InventoryID = "buyallthemes";
		gm._Lessons = new AppStoreItem[] { new AppStoreItem() };
		gm._Lessons[0]._AppStoreID = "buyalltopics";
		gm._Lessons[0]._InventoryID = "buyalltopics";

		// ObStatus tells its whole object the level is ready: the level's own object.
		new GameObject("CycleLevel").AddComponent<CycleLevelInit>()._BundleName = "RS_DATA/PfCycleLevel.unity3d";

		// Only the music source loops; the other pools get plain sources.
		new GameObject("Music_Pool").AddComponent<AudioSource>().loop = true;
		foreach (string pool in new string[] { "SFX_Pool", "SFX_Time", "HUD_Pool", "DEFAULT_POOL" })
		{
			new GameObject(pool).AddComponent<AudioSource>();
		}
		UiCursorManager cursor = new GameObject("UiCursorManager").AddComponent<UiCursorManager>();
		// Only one cursor texture is given.
		cursor._Cursors = new Texture2D[] { new Texture2D("Loading", 32, 32) };
		new GameObject("LoTextureSwapper").AddComponent<LoTextureSwapper>();
		new GameObject("ChartBoostEventListener").AddComponent<ChartBoostEventListener>();
		new GameObject("IABAndroidEventListener").AddComponent<IABAndroidEventListener>();
		new GameObject("AmazonIAPEventListener").AddComponent<AmazonIAPEventListener>();
		return gm;
	}
}
