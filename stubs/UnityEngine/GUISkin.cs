// Stand-in for the engine's GUISkin: plain data, the styles of the GUI controls.
namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle label = Named("label");
		public GUIStyle textField = Named("textfield");
		public GUIStyle button = Named("button");

		static GUIStyle Named(string name)
		{
			GUIStyle s = new GUIStyle();
			s.name = name;
			return s;
		}
	}
}
