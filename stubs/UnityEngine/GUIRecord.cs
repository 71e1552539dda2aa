// Stand-in only: one thing the GUI drew in a frame (kind, text or texture name, rectangle in screen
// pixels with the origin at the top left, and the GUI state it was drawn with), for the host to print.
namespace UnityEngine
{
	public sealed class GUIRecord
	{
		// "Label", "Button", "Texture" or "TextField".
		public string kind;
		// The control name set by GUI.SetNextControlName before it was drawn, else null.
		public string name;
		public string text;
		// Name of the texture drawn (DrawTexture, or a control's image), else null.
		public string textureName;
		// Screen rectangle, origin top left.
		public Rect rect;
		public bool enabled;
		public Color color;
		public Color contentColor;
		public Color backgroundColor;
		public int depth;
		// For a Button: it took the host's click this frame.
		public bool clicked;
		// For a text field: it has the keyboard focus.
		public bool focused;
		// The script whose OnGUI drew it.
		public MonoBehaviour owner;

		public override string ToString()
		{
			string s = kind + " " + Fmt(rect);
			if (textureName != null)
			{
				s += " [" + textureName + "]";
			}
			if (!string.IsNullOrEmpty(text))
			{
				s += " \"" + text + "\"";
			}
			if (!enabled)
			{
				s += " (disabled)";
			}
			return s;
		}

		static string Fmt(Rect r)
		{
			return "(" + Mathf.RoundToInt(r.x) + "," + Mathf.RoundToInt(r.y) + " " + Mathf.RoundToInt(r.width) + "x" + Mathf.RoundToInt(r.height) + ")";
		}
	}
}
