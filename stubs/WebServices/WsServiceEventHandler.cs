// Stand-in for the studio's web services: the callback of a web service call.
public delegate void WsServiceEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData);
