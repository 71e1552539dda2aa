// Stand-in for the engine's Input: mouse, keys, typed text and device tilt as the host sets them.
// Presses and releases the host makes between frames become this frame's Down/Up edges.
// Mouse positions are in the engine's pixels, origin at the bottom left.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static Vector3 sMousePosition;
		static bool[] sButtons = new bool[3];
		static bool[] sDown = new bool[3];
		static bool[] sUp = new bool[3];
		static bool[] sPendingDown = new bool[3];
		static bool[] sPendingUp = new bool[3];
		static bool[] sAutoRelease = new bool[3];
		static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> sPendingKeysDown = new HashSet<KeyCode>();
		static string sInputString = "";
		static string sPendingInputString = "";
		static Vector3 sAcceleration = new Vector3(0f, 0f, -1f);
		static bool sReset;

		public static Vector3 mousePosition { get { return sMousePosition; } }

		public static Vector3 acceleration { get { return sAcceleration; } }

		// The characters typed this frame ('\b' is a backspace).
		public static string inputString { get { return sReset ? "" : sInputString; } }

		public static bool GetMouseButton(int button)
		{
			return !sReset && button >= 0 && button < 3 && sButtons[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return !sReset && button >= 0 && button < 3 && sDown[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !sReset && button >= 0 && button < 3 && sUp[button];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return !sReset && sKeysDown.Contains(key);
		}

		// Every button and key reads as released for the rest of this frame.
		public static void ResetInputAxes()
		{
			sReset = true;
		}

		// Stand-in only (host): where the mouse is, in engine pixels (origin bottom left).
		public static void SetMousePosition(Vector2 position)
		{
			sMousePosition = new Vector3(position.x, position.y, 0f);
		}

		// Stand-in only (host): press button 0 at a position for the next frame, released on the frame after.
		public static void Click(Vector2 position)
		{
			SetMousePosition(position);
			sPendingDown[0] = true;
			sAutoRelease[0] = true;
		}

		// Stand-in only (host): press a key for the next frame.
		public static void PressKey(KeyCode key)
		{
			sPendingKeysDown.Add(key);
		}

		// Stand-in only (host): text typed before the next frame.
		public static void TypeText(string text)
		{
			sPendingInputString += text;
		}

		// Stand-in only (host): the device tilt as the accelerometer reports it.
		public static void SetAcceleration(Vector3 value)
		{
			sAcceleration = value;
		}

		internal static void BeginFrame()
		{
			sReset = false;
			for (int i = 0; i < 3; i++)
			{
				sDown[i] = sPendingDown[i];
				sUp[i] = sPendingUp[i];
				if (sPendingDown[i])
				{
					sButtons[i] = true;
				}
				if (sPendingUp[i])
				{
					sButtons[i] = false;
				}
				sPendingDown[i] = false;
				sPendingUp[i] = false;
			}
			sKeysDown = sPendingKeysDown;
			sPendingKeysDown = new HashSet<KeyCode>();
			sInputString = sPendingInputString;
			sPendingInputString = "";
		}

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				if (sAutoRelease[i] && sDown[i])
				{
					sPendingUp[i] = true;
					sAutoRelease[i] = false;
				}
			}
			sReset = false;
		}

		internal static void Reset()
		{
			sMousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				sButtons[i] = false;
				sDown[i] = false;
				sUp[i] = false;
				sPendingDown[i] = false;
				sPendingUp[i] = false;
				sAutoRelease[i] = false;
			}
			sKeysDown = new HashSet<KeyCode>();
			sPendingKeysDown = new HashSet<KeyCode>();
			sInputString = "";
			sPendingInputString = "";
			sAcceleration = new Vector3(0f, 0f, -1f);
			sReset = false;
		}
	}
}
