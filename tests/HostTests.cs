/*
 * Starts the game host and checks the leak overlay's counters and its dump against
 * Resources.FindObjectsOfTypeAll, and that an unknown host command is answered with its own text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HostTests
{
	// The leak overlay counts the loaded objects on Update and names every GameObject on Dump.
	[Fact]
	public void LeakOverlayCountsAndDumpsTheLoadedObjects()
	{
		string dataDir = TestGame.NewDataDir();
		GameHost host = TestGame.Start(dataDir);
		host.Run("wait 1");
		// The Update button gives no output of its own; the counts go to the screen.
		Assert.Equal("", host.Run("click Update"));
		string screen = host.Run("screen");
		// The counts are read after the click, so they match only while nothing is made or
		// destroyed in between.
		Assert.Contains("Obj " + Count(typeof(GameObject)), screen);
		Assert.Contains("All " + Count(typeof(UnityEngine.Object)), screen);
		Assert.Contains("Bdl " + Count(typeof(AssetBundle)), screen);
		Assert.Contains("Tx " + Count(typeof(Texture)), screen);
		Assert.Contains("Cp " + Count(typeof(AudioClip)), screen);
		Assert.Contains("Ms " + Count(typeof(Mesh)), screen);
		Assert.Contains("Mtl " + Count(typeof(Material)), screen);
		Assert.Contains("Co " + Count(typeof(Component)), screen);
		Assert.True(Count(typeof(GameObject)) >= 1);

		host.Run("log");
		host.Run("click Dump");
		List<string> lines = new List<string>();
		// Keeps only the dump's GameObject lines; the comparison below is in order, so the dump
		// must list the same objects in the same order as FindObjectsOfTypeAll.
		foreach (string line in host.Run("log").Split('\n'))
		{
			if (line.StartsWith("**GameObject : "))
			{
				lines.Add(line);
			}
		}
		List<string> expected = new List<string>();
		foreach (GameObject go in (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			expected.Add("**GameObject : " + go.name);
		}
		Assert.Equal(expected, lines);
		Assert.Contains("**GameObject : WsDetectLeaks", lines);

		Assert.Equal("unknown command: jump 3", host.Run("jump 3"));
		TestGame.End(dataDir);
	}

	static int Count(Type type)
	{
		return Resources.FindObjectsOfTypeAll(type).Length;
	}
}
