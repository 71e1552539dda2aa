// The main scene's objects with their serialized values, one builder per part (host/Scene/).
using UnityEngine;

public static class MainScene
{
	public static void Build()
	{
		new GameObject("WsDetectLeaks").AddComponent<WsDetectLeaks>();
		CycleGameManager gm = GameScene.Build();
		TitleScene.Build(gm);
		HudScene.Build(gm);
		PauseScene.Build(gm);
		OptionsScene.Build(gm);
		LoginScene.Build(gm);
		LessonsScene.Build(gm);
		HighScoresScene.Build(gm);
		TutorialScene.Build(gm);
		RaceScene.Build(gm);
		MonsterScene.Build(gm);
		BigBossScene.Build(gm);
		StoreScene.Build(gm);
	}

	// An interface on its own scene object, its items from Data/Views/<view>.xml.
	public static T Ui<T>(string name, string view) where T : UiInterface
	{
		T ui = new GameObject(name).AddComponent<T>();
		ViewLoader.Load(ui, view);
		return ui;
	}

	// The same as a prefab.
	public static T UiPrefab<T>(string name, string view) where T : UiInterface
	{
		T ui = GameObject.CreateAsset(name).AddComponent<T>();
		ViewLoader.Load(ui, view);
		return ui;
	}

	// A path whose children are the control points, along +z from z0, one every step.
	public static Transform Path(GameObject parent, int points, float z0, float step)
	{
		GameObject path = parent.isAsset ? GameObject.CreateAsset("Path") : new GameObject("Path");
		path.transform.parent = parent.transform;
		for (int i = 0; i < points; i++)
		{
			GameObject p = parent.isAsset ? GameObject.CreateAsset("P" + i) : new GameObject("P" + i);
			p.transform.parent = path.transform;
			p.transform.position = new Vector3(0, 0, z0 + i * step);
		}
		return path.transform;
	}
}
