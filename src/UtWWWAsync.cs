using System.Collections;
using UnityEngine;

/// <summary>
/// The loads that run in the background: each answers on a later frame, run by a hidden object
/// made on first use. KillAsyncLoads drops the answers still to come.
/// </summary>
public class UtWWWAsync : MonoBehaviour
{
	private static UtWWWAsync mInstance;

	// Calls inAnswer on the next frame.
	public static void AnswerLater(System.Action inAnswer)
	{
		if (mInstance == null)
		{
			GameObject go = new GameObject("UtWWWAsync");
			DontDestroyOnLoad(go);
			mInstance = go.AddComponent<UtWWWAsync>();
		}
		mInstance.StartCoroutine(Answer(inAnswer));
	}

	private static IEnumerator Answer(System.Action inAnswer)
	{
		yield return 0;
		inAnswer();
	}

	public static void KillAsyncLoads()
	{
		if (mInstance != null)
		{
			mInstance.StopAllCoroutines();
		}
	}
}
