// Stand-in for the engine's GUIStyle: plain data describing how a GUI control looks.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyle()
		{
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}
	}
}
