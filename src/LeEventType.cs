/// <summary>
/// Game event kinds; LogEvent writes the name first on each log line.
/// </summary>
public enum LeEventType
{
	GAMERESULT
}
