// Stand-in for the engine's GUIStyleState: the background and text colour of one state of a style.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;

		internal GUIStyleState Copy()
		{
			GUIStyleState s = new GUIStyleState();
			s.background = background;
			s.textColor = textColor;
			return s;
		}
	}
}
