// Stand-in for the studio's web services: the status of a session token.
public enum ApiTokenStatus
{
	ACTIVE
}
