/// <summary>
/// How a resource load ended; only COMPLETE comes with an object.
/// </summary>
public enum RsResourceLoadEvent
{
	COMPLETE,
	ERROR
}
