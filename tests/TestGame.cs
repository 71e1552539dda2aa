using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// Starts the game through the host as a new process would: the game's static fields are put back
// to the values they had when this test run began, so one game's statics do not leak into the next.
public static class TestGame
{
	static Dictionary<FieldInfo, object> sStatics = new Dictionary<FieldInfo, object>();
	static Dictionary<FieldInfo, object[]> sContents = new Dictionary<FieldInfo, object[]>();

	[ModuleInitializer]
	internal static void TakeStatics()
	{
		foreach (Type t in typeof(CycleGameManager).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
			{
				continue;
			}
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly)
				{
					continue;
				}
				object value = f.GetValue(null);
				sStatics[f] = value;
				if (value is IDictionary)
				{
					List<object> entries = new List<object>();
					foreach (DictionaryEntry entry in (IDictionary)value)
					{
						entries.Add(entry);
					}
					sContents[f] = entries.ToArray();
				}
				else if (value is ICollection)
				{
					object[] items = new object[((ICollection)value).Count];
					((ICollection)value).CopyTo(items, 0);
					sContents[f] = items;
				}
			}
		}
	}

	static void RestoreStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> pair in sStatics)
		{
			pair.Key.SetValue(null, pair.Value);
			object[] items;
			if (sContents.TryGetValue(pair.Key, out items))
			{
				if (pair.Value is Array)
				{
					items.CopyTo((Array)pair.Value, 0);
				}
				else if (pair.Value is IList)
				{
					((IList)pair.Value).Clear();
					foreach (object item in items)
					{
						((IList)pair.Value).Add(item);
					}
				}
				else if (pair.Value is IDictionary)
				{
					((IDictionary)pair.Value).Clear();
					foreach (DictionaryEntry entry in items)
					{
						((IDictionary)pair.Value).Add(entry.Key, entry.Value);
					}
				}
			}
		}
	}

	// A new empty data folder for one test.
	public static string NewDataDir()
	{
		return Directory.CreateTempSubdirectory("game-test-").FullName;
	}

	// The shipped data: the Data folder beside Game.csproj.
	public static string ShippedData()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return Path.Combine(dir, "Data");
	}

	// A copy of the shipped data in the data folder, for a test to change; returns its path.
	public static string CopyContent(string dataDir)
	{
		string shipped = ShippedData();
		string content = Path.Combine(dataDir, "content");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(content, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		return content;
	}

	// Starts the game on that data folder (and content folder, null for the shipped Data).
	public static GameHost Start(string dataDir, string contentDir = null)
	{
		PlayerLoop.Reset();
		RestoreStatics();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Environment.SetEnvironmentVariable("GAME_CONTENT_DIR", contentDir);
		return GameHost.Start();
	}

	// Runs the commands and returns the screen after them.
	public static string Run(GameHost host, params string[] lines)
	{
		foreach (string line in lines)
		{
			host.Run(line);
		}
		return host.Run("screen");
	}

	// Ends the game and puts the game's statics back, so that no player stays logged in for the next test.
	public static void End(string dataDir)
	{
		PlayerLoop.Reset();
		RestoreStatics();
		Environment.SetEnvironmentVariable("GAME_CONTENT_DIR", null);
		Directory.Delete(dataDir, true);
	}
}
