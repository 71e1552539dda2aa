using System.Collections.Generic;

// Stand-in for the analytics service: it only records the sessions and events it is given.
public static class AnalyticAgent
{
	private static List<string> mEvents = new List<string>();

	public static void StartSession(string inApiKey)
	{
		mEvents.Add("StartSession");
	}

	public static void EndSession()
	{
		mEvents.Add("EndSession");
	}

	public static void LogEvent(string inEvent)
	{
		mEvents.Add(inEvent);
	}

	public static void LogEvent(string inEvent, string inParams)
	{
		mEvents.Add(inEvent + " " + inParams);
	}
}
