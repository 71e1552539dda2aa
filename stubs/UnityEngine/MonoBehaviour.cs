// Stand-in for the engine's MonoBehaviour: base of every script, with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		internal bool mStartCalled;
		internal int mGuiDepth;

		internal override void EngineAwake()
		{
			PlayerLoop.CallScript(this, "Awake", null);
		}

		internal override void EngineEnable()
		{
			PlayerLoop.CallScript(this, "OnEnable", null);
		}

		internal override void EngineDisable()
		{
			PlayerLoop.CallScript(this, "OnDisable", null);
		}

		internal override void EngineDestroy()
		{
			PlayerLoop.CallScript(this, "OnDestroy", null);
		}

		// Runs the routine at once up to its first yield; PlayerLoop resumes it after Update.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this);
		}
	}
}
