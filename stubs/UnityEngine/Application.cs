// Stand-in for the engine's Application: an Android device that is not the editor. The host sets
// internetReachability; OpenURL and Quit are written to the log, and Quit sets isQuitRequested.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		static NetworkReachability sReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		static string sDataPath;
		static string sPersistentDataPath;
		static bool sQuitRequested;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor { get { return false; } }

		// Settable by the host (the engine's is read-only).
		public static NetworkReachability internetReachability
		{
			get { return sReachability; }
			set { sReachability = value; }
		}

		public static int targetFrameRate = -1;

		// The GAME_DATA_DIR environment variable, else ./.data (made on first use).
		public static string persistentDataPath
		{
			get
			{
				if (sPersistentDataPath == null)
				{
					string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(dir))
					{
						dir = ".data";
					}
					sPersistentDataPath = Path.GetFullPath(dir);
				}
				if (!Directory.Exists(sPersistentDataPath))
				{
					Directory.CreateDirectory(sPersistentDataPath);
				}
				return sPersistentDataPath;
			}
			set { sPersistentDataPath = value; }
		}

		// The folder the game's shipped data is read from: ./Data unless the host sets another.
		public static string dataPath
		{
			get
			{
				if (sDataPath == null)
				{
					sDataPath = Path.GetFullPath("Data");
				}
				return sDataPath;
			}
			set { sDataPath = value; }
		}

		// Stand-in only: Quit was called; the host ends its run.
		public static bool isQuitRequested { get { return sQuitRequested; } }

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			sQuitRequested = true;
		}

		internal static void Reset()
		{
			sReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			sDataPath = null;
			sPersistentDataPath = null;
			sQuitRequested = false;
			targetFrameRate = -1;
		}
	}
}
