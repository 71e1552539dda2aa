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
			return PlayerLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			System.Reflection.MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null)
			{
				m = PlayerLoop.FindMethod(GetType(), methodName, value != null ? 0 : 1);
			}
			IEnumerator routine = m != null ? PlayerLoop.Invoke(this, m, value) as IEnumerator : null;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return PlayerLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			PlayerLoop.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this, null);
		}
	}
}
