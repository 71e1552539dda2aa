// Stand-in for the engine's GUISkin: plain data, the styles of the GUI controls.
using System;

namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = Named("box");
		public GUIStyle label = Named("label");
		public GUIStyle textField = Named("textfield");
		public GUIStyle textArea = Named("textarea");
		public GUIStyle button = Named("button");
		public GUIStyle toggle = Named("toggle");
		public GUIStyle window = Named("window");
		public GUIStyle[] customStyles = new GUIStyle[0];

		static GUIStyle Named(string name)
		{
			GUIStyle s = new GUIStyle();
			s.name = name;
			return s;
		}

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s == null)
			{
				Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
				return GUIStyle.none;
			}
			return s;
		}

		public GUIStyle FindStyle(string styleName)
		{
			GUIStyle[] builtIn = { box, label, textField, textArea, button, toggle, window };
			foreach (GUIStyle s in builtIn)
			{
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
				{
					return s;
				}
			}
			if (customStyles != null)
			{
				foreach (GUIStyle s in customStyles)
				{
					if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
					{
						return s;
					}
				}
			}
			return null;
		}
	}
}
