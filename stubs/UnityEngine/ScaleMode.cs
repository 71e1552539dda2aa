// Stand-in for the engine's ScaleMode enum: how GUI.DrawTexture fits a texture into its rectangle.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}
}
