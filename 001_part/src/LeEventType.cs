public enum LeEventType
{
	GAMERESULT
}
