/// <summary>
/// Saves a game event (its type and a comma-separated description) to the player's log.
/// </summary>
public static class LogEvent
{
	public static void SaveLogEvent(LeEventType inType, string inData)
	{
		throw new System.NotImplementedException();
	}
}
