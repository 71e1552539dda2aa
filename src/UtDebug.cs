using UnityEngine;

/// <summary>
/// The studio's debug log, handed to the engine's log.
/// </summary>
public static class UtDebug
{
	public static void Log(string inText)
	{
		Debug.Log(inText);
	}

	// inLevel is the message's debug level; every level is logged.
	public static void Log(string inText, int inLevel)
	{
		Debug.Log(inText);
	}

	public static void LogError(string inText)
	{
		Debug.LogError(inText);
	}
}
