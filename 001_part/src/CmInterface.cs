using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The content manager: loads the lesson's maths content, hands out questions for a round and
/// takes the results. It reports readiness by sending the named message to the game object.
/// </summary>
public class CmInterface
{
	public void InitCM(GameObject inMsgObject, string inReadyMsg)
	{
		throw new System.NotImplementedException();
	}

	public int GetMinQuestionsPerRound()
	{
		throw new System.NotImplementedException();
	}

	public void LoadContentFile(string inReadyMsg)
	{
		throw new System.NotImplementedException();
	}

	public T GetContent<T>(int inNumQuestions, bool inRandom, string inContentType, string[] inQuestionDispKeys, string[] inDisplayAreaDisplays, Dictionary<string, object> inExtraParams)
	{
		throw new System.NotImplementedException();
	}

	public void BeginRound()
	{
		throw new System.NotImplementedException();
	}

	public void EndRound(bool inCompleted)
	{
		throw new System.NotImplementedException();
	}

	public void SetResultSuccess(CmRK inRK)
	{
		throw new System.NotImplementedException();
	}

	public void SetResultFailure(CmRK inRK)
	{
		throw new System.NotImplementedException();
	}
}
