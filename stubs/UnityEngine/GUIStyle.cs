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
		public GUIStyleState focused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public bool wordWrap;

		public static GUIStyle none { get { return new GUIStyle(); } }

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			active = other.active.Copy();
			focused = other.focused.Copy();
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
		}

		public static implicit operator GUIStyle(string str)
		{
			GUISkin skin = GUI.skin;
			GUIStyle s = skin.FindStyle(str);
			return s != null ? s : skin.label;
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}
	}
}
