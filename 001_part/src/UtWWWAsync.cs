/// <summary>
/// The downloads that run in the background.
/// </summary>
public static class UtWWWAsync
{
	public static void KillAsyncLoads()
	{
		throw new System.NotImplementedException();
	}
}
