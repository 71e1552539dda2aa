using System.IO;
using UnityEngine;

/// <summary>
/// Saves a game event (its type and a comma-separated description) to the player's log: a line
/// of EventLog.txt in the device's data folder.
/// </summary>
public static class LogEvent
{
	public static void SaveLogEvent(LeEventType inType, string inData)
	{
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "EventLog.txt"), inType + "," + inData + "\n");
	}
}
