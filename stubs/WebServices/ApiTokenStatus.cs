// Stand-in for the studio's web services: the status of a session token.
public enum ApiTokenStatus
{
	ACTIVE,
	// A token the service does not hold (never given, or replaced by a newer login or a log-off).
	INVALID
}
