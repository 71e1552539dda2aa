// Stand-in for the studio's web services: how a call ended.
public enum WsServiceEvent
{
	COMPLETE,
	ERROR
}
