using System.Collections.Generic;
using UnityEngine;

// Stand-in machinery: runs the stand-ins' answers (web services, online scores, plugin events) on a
// later frame, after every script's Update, as the real services answer. Made on first use.
public class WsServiceRunner : MonoBehaviour
{
	private static WsServiceRunner mInstance;
	private List<System.Action> mAnswers = new List<System.Action>();
	private List<int> mFrames = new List<int>();

	public static void Post(System.Action inAnswer)
	{
		if (mInstance == null)
		{
			GameObject go = new GameObject("WsServiceRunner");
			DontDestroyOnLoad(go);
			mInstance = go.AddComponent<WsServiceRunner>();
		}
		mInstance.mAnswers.Add(inAnswer);
		mInstance.mFrames.Add(Time.frameCount);
	}

	private void LateUpdate()
	{
		int i = 0;
		while (i < mAnswers.Count)
		{
			if (mFrames[i] < Time.frameCount)
			{
				System.Action answer = mAnswers[i];
				mAnswers.RemoveAt(i);
				mFrames.RemoveAt(i);
				answer();
			}
			else
			{
				i++;
			}
		}
	}
}
