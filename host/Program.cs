// The start command (filled by the Engine issue).
public static class Program
{
	public static int Main(string[] args)
	{
		throw new System.NotImplementedException();
	}
}
