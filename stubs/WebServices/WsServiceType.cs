// Stand-in for the studio's web services (the calls the game makes to its servers).
public enum WsServiceType
{
	LOGIN_PARENT,
	LOGOFF_PARENT,
	LOGIN_CHILD,
	VALIDATE_TOKEN,
	CHECK_VERSION,
	RECOVER_PASSWORD,
	SET_GAME_CURRENCY,
	GET_USER_INFO
}
