// Does the engine's part: loads the main scene, runs the player loop at a fixed 1/30 s frame and
// takes the host's commands (see the README), returning what each prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class GameHost
{
	public bool Quit { get { return Application.isQuitRequested; } }

	public static GameHost Start()
	{
		// PlayerLoop is reset first, so every later step builds on a fresh loop; frameTime is set
		// before loading because the "wait" command divides by it (1/30 s, so 30 frames a second).
		PlayerLoop.Reset();
		PlayerLoop.frameTime = 1f / 30f;
		// dataPath must be set before Prefabs.Register, because Prefabs.Bundle turns each bundle
		// name into a full path under Application.dataPath when it registers it;
		// persistentDataPath falls back to ".data" under the working directory, made absolute.
		Application.dataPath = FindDataFolder();
		string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		Application.persistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(dataDir) ? ".data" : dataDir);
		PlayerLoop.BeginLoad();
		MainScene.Build();
		Prefabs.Register();
		PlayerLoop.EndLoad();
		return new GameHost();
	}

	// GAME_CONTENT_DIR, else the Data folder beside Game.csproj above the program, else ./Data.
	static string FindDataFolder()
	{
		string dir = Environment.GetEnvironmentVariable("GAME_CONTENT_DIR");
		if (!string.IsNullOrEmpty(dir))
		{
			return Path.GetFullPath(dir);
		}
		// Walks up from the program's base directory to the root; the first directory holding
		// Game.csproj wins, so a build output folder several levels below the project still finds
		// the project's Data folder.
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
		{
			if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
			{
				return Path.Combine(d.FullName, "Data");
			}
		}
		// Relative to the current working directory, not to the program.
		return Path.GetFullPath("Data");
	}

	public string Run(string line)
	{
		// The command word is everything before the first space and arg is the rest, trimmed; args
		// also drops empty pieces, so "tap  100   200" gives the word "tap" and args ["100",
		// "200"].
		line = line.Trim();
		int space = line.IndexOf(' ');
		string word = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x;
		float y;
		int n;
		KeyCode key;
		switch (word)
		{
			case "frames":
				// Integers only, read with the invariant culture.
				if (!int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
				{
					return "bad command: " + line;
				}
				PlayerLoop.Frames(n);
				return "";
			case "wait":
				if (!Number(arg, out x))
				{
					return "bad command: " + line;
				}
				// Seconds become whole frames: "wait 0.5" is 0.5 / (1/30) = 15 frames.
				PlayerLoop.Frames((int)Math.Round(x / PlayerLoop.frameTime));
				return "";
			case "click":
				return ClickItem(arg);
			case "tap":
				if (args.Length != 2 || !Number(args[0], out x) || !Number(args[1], out y))
				{
					return "bad command: " + line;
				}
				Click(x, y);
				return "";
			case "key":
				// The argument must name a KeyCode member; one frame runs after the press so the
				// game sees it.
				if (!Enum.TryParse<KeyCode>(arg, out key))
				{
					return "bad command: " + line;
				}
				Input.PressKey(key);
				PlayerLoop.Frame();
				return "";
			case "type":
				// Takes the whole arg, inner spaces included.
				Input.TypeText(arg);
				PlayerLoop.Frame();
				return "";
			case "tilt":
				if (!Number(arg, out x))
				{
					return "bad command: " + line;
				}
				// Only x is set; no frame runs here, so the tilt takes effect in the frames of a
				// later command.
				Input.SetAcceleration(new Vector3(x, 0f, 0f));
				return "";
			case "net":
				if (arg != "on" && arg != "off")
				{
					return "bad command: " + line;
				}
				Application.internetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				return "";
			case "screen":
				return Screenshot();
			case "log":
				return string.Join("\n", Debug.TakeLog());
		}
		// Also reached for an empty line, whose word is "".
		return "unknown command: " + line;
	}

	static bool Number(string s, out float value)
	{
		// The invariant culture makes "0.5" parse on any locale, while "0,5" fails.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// The last drawn record named NAME, else the last whose text is NAME.
	string ClickItem(string name)
	{
		// Pass 0 compares names and pass 1 compares texts; each pass scans backwards, so the last
		// drawn match wins, and any name match beats every text match.
		List<GUIRecord> frame = GUI.lastFrame;
		GUIRecord found = null;
		for (int pass = 0; pass < 2 && found == null; pass++)
		{
			for (int i = frame.Count - 1; i >= 0 && found == null; i--)
			{
				if ((pass == 0 ? frame[i].name : frame[i].text) == name)
				{
					found = frame[i];
				}
			}
		}
		if (found == null)
		{
			return "no visible item: " + name;
		}
		Click(found.rect.center.x, found.rect.center.y);
		return "";
	}

	// GUI coordinates (origin top left): down one frame, up the next, then one more frame.
	static void Click(float x, float y)
	{
		// GUI y grows downwards and Input y grows upwards, so y is flipped: on a 768-high screen,
		// y = 100 becomes 668.
		Input.Click(new Vector2(x, Screen.height - y));
		PlayerLoop.Frames(3);
	}

	// Records wholly off the screen (such as HUD items waiting to slide in) are left out.
	static string Screenshot()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GUIRecord r in GUI.lastFrame)
		{
			// Only records lying wholly outside are skipped; a rect that only touches an edge
			// (xMax == 0) counts as outside, while a partly visible one is listed.
			if (r.rect.xMax <= 0 || r.rect.yMax <= 0 || r.rect.x >= Screen.width || r.rect.y >= Screen.height)
			{
				continue;
			}
			sb.Append(r.kind);
			if (r.name != null)
			{
				sb.Append(" ").Append(r.name);
			}
			if (!string.IsNullOrEmpty(r.text))
			{
				sb.Append(" \"").Append(r.text).Append("\"");
			}
			if (r.textureName != null)
			{
				sb.Append(" [").Append(r.textureName).Append("]");
			}
			sb.Append(" ").Append(Fmt(r.rect.x)).Append(",").Append(Fmt(r.rect.y)).Append(" ").Append(Fmt(r.rect.width)).Append("x").Append(Fmt(r.rect.height));
			// Flags are printed only when they differ from the default: enabled, not focused,
			// white.
			sb.Append(r.enabled ? "" : " disabled").Append(r.focused ? " focused" : "").Append(r.color == Color.white ? "" : " tinted").Append("\n");
		}
		Camera cam = Camera.main;
		if (cam != null)
		{
			foreach (TextMesh tm in (TextMesh[])Resources.FindObjectsOfTypeAll(typeof(TextMesh)))
			{
				// Only visible texts in front of the camera (z > 0) and inside the screen are
				// listed; y is flipped so they share the records' top-left coordinates.
				Vector3 p = cam.WorldToScreenPoint(tm.transform.position);
				if (tm.visible && p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height)
				{
					sb.Append("TextMesh ").Append(tm.gameObject.name).Append(" \"").Append(tm.text).Append("\" ").Append(Fmt(p.x)).Append(",").Append(Fmt(Screen.height - p.y)).Append("\n");
				}
			}
		}
		// An empty screen gives "", which Program does not print.
		return sb.ToString().TrimEnd('\n');
	}

	static string Fmt(float v)
	{
		return Mathf.RoundToInt(v).ToString(CultureInfo.InvariantCulture);
	}
}
