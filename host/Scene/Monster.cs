// The scene's monster part: the maths settings of the race (content settings, rewards, the HUD's
// multiplier colours and star burst), the themes' mini monsters (bundles) and the dialog at the
// end of a monster.
using UnityEngine;

public static class MonsterScene
{
	public static void Build(CycleGameManager gm)
	{
		gm._ContentSettings._BlankChangeTime = 0.5f;
		gm._ContentSettings._LevelUpText = "Level Up!";
		gm._ContentSettings._HyperModeText = "Hyper Mode!";
		gm._ContentRewardSettings = new CycleContentRewardSettings[]
		{
			Reward(8, 2, 400, "Brilliant!"),
			Reward(5, 1, 200, "Great Job!"),
			Reward(3, 0, 100, "Monster Beaten!"),
		};

		UiCycleHUD hud = gm._HUDObject.GetComponent<UiCycleHUD>();
		hud._MultiplierColorRange = new Color[] { Color.red, Color.yellow, Color.green };
		hud._StarBurstParticle = RaceScene.Effect("PfStarBurst", 1);
		hud._StarBurstParticle.AddComponent<UiEmitter>();

		foreach (CycleThemeData theme in gm._TrackPieceData)
		{
			string t = theme._Theme.ToString();
			string name = "PfMiniBoss" + t[0] + t.Substring(1).ToLower();
			Prefabs.Bundle(name, name, delegate { return MiniBoss(name); });
		}

		UiEndMonsterDB end = MainScene.Ui<UiEndMonsterDB>("PfUiEndMonsterDB", "EndMonsterDB");
		end._VisibleTime = 3;
		end._Sound = new AudioClip("MonsterEndSound", 1);
		gm._UiEndMonsterDB = end;
	}

	static CycleContentRewardSettings Reward(int numCorrect, int blasts, int bonus, string title)
	{
		CycleContentRewardSettings reward = new CycleContentRewardSettings();
		reward._NumCorrect = numCorrect;
		reward._BlastsEarned = blasts;
		reward._BonusPoints = bonus;
		reward._Title = title;
		return reward;
	}

	// A mini monster: its body (a 3D text) and four arms left and right of it, each with its bones
	// (the answer hangs on the last), a collider round the answer and its animations; the answer
	// texts and images, explosions, sounds and points label it makes.
	public static Object MiniBoss(string name)
	{
		GameObject go = GameObject.CreateAsset(name);
		CycleMonster monster = go.AddComponent<CycleMonster>();
		monster._Type = CycleMonsterType.MINI_BOSS;
		Animate(go, "Idle", "Hit", "Throw", "Defeat");
		monster._Eye = RaceScene.Text(RaceScene.Child(go, "MiniBoss", Vector3.zero), "MINI BOSS").transform;
		monster._AnswerText = RaceScene.Text(GameObject.CreateAsset("Answer"), "");
		monster._AnswerScale = Vector3.one;
		monster._AnswerImage = GameObject.CreateAsset("AnswerImage");
		monster._AnswerImage.AddComponent<MeshRenderer>();
		monster._CorrectExplosionParticle = RaceScene.Effect("PfExplosion", 1);
		monster._IncorrectExplosionParticle = monster._CorrectExplosionParticle;
		monster._CorrectSound = new AudioClip("CorrectSound", 1);
		monster._IncorrectSound = new AudioClip("IncorrectSound", 1);
		monster._ExplosionSound = new AudioClip("ExplosionSound", 1);
		monster._PointText = RaceScene.Points();
		monster._ShootingData = new CycleShooting();

		string[] arms = { "TargetL1", "TargetL2", "TargetR2", "TargetR1" };
		Vector3[] places = { new Vector3(-6, 0, 0), new Vector3(-4, 4, 0), new Vector3(4, 4, 0), new Vector3(6, 0, 0) };
		monster._Arms = new CycleMonsterArm[arms.Length];
		for (int i = 0; i < arms.Length; i++)
		{
			CycleMonsterArm arm = new CycleMonsterArm();
			arm._Arm = RaceScene.Child(go, arms[i], places[i]);
			Animate(arm._Arm, "Idle", "BlownOff", "Grow");
			GameObject bone = arm._Arm;
			foreach (string b in arm._ArmTransformPath.Split('/'))
			{
				bone = RaceScene.Child(bone, b, Vector3.zero);
			}
			SphereCollider c = bone.AddComponent<SphereCollider>();
			c.radius = 1.5f;
			arm._Collider = c;
			arm._AnswerOffset = new Vector3(0, 0, -1);
			monster._Arms[i] = arm;
		}
		return go;
	}

	// An Animation with one clip (a second long) per name.
	static void Animate(GameObject go, params string[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips)
		{
			animation.AddClip(new AnimationClip(clip, 1), clip);
		}
	}
}
