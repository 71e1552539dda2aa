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
	GET_USER_INFO,
	REGISTER_PARENT,
	ADD_CHILD,
	GET_DISPLAY_NAMES,
	SET_DISPLAY_NAME
}
