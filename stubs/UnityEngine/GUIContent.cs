// Stand-in for the engine's GUIContent: the text, image and tooltip of a GUI control.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public GUIContent(string text, Texture image)
		{
			this.text = text;
			this.image = image;
		}

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}
	}
}
