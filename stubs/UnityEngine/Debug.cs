// Stand-in for the engine's Debug: log lines are kept in memory (the host prints them with its
// `log` command, through TakeLog) and echoed to standard error when echoToConsole is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Debug
	{
		static List<string> sLog = new List<string>();

		// Stand-in only: also write each line to standard error.
		public static bool echoToConsole = false;

		public static void Log(object message)
		{
			Append(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Append("Warning: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogError(object message)
		{
			Append("Error: " + (message == null ? "Null" : message.ToString()));
		}

		public static void LogException(Exception exception)
		{
			Append("Error: " + exception);
		}

		// Stand-in only: the lines logged since the last call, then cleared.
		public static List<string> TakeLog()
		{
			lock (sLog)
			{
				List<string> lines = new List<string>(sLog);
				sLog.Clear();
				return lines;
			}
		}

		static void Append(string line)
		{
			lock (sLog)
			{
				sLog.Add(line);
			}
			if (echoToConsole)
			{
				Console.Error.WriteLine(line);
			}
		}

		internal static void Reset()
		{
			lock (sLog)
			{
				sLog.Clear();
			}
		}
	}
}
