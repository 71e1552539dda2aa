// Stand-in for the engine's GUIStyleState: the background of one state of a style.
using System;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyleState
	{
		public Texture2D background;
	}
}
