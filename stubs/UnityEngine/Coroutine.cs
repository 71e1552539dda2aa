// Stand-in for the engine's Coroutine: a running coroutine; yielding it waits for it to finish.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal bool mFinished;
		// Resume once frameCount passes mWaitFrame and time reaches mWaitUntil, or once mWaitFor ends.
		internal int mWaitFrame;
		internal float mWaitUntil;
		internal Coroutine mWaitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			mOwner = owner;
			mRoutine = routine;
		}
	}
}
