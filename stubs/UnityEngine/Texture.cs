// Stand-in for the engine's Texture: an image known by name and size (no pixels are kept).
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int mWidth;
		internal int mHeight;

		public int width { get { return mWidth; } }
		public int height { get { return mHeight; } }
	}
}
