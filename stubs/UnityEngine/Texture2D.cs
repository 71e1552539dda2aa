// Stand-in for the engine's Texture2D: a 2D texture of a given size; a blank placeholder for missing art.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			mWidth = width;
			mHeight = height;
		}

		// Stand-in only: a named blank texture, as the host makes for art that is not shipped.
		public Texture2D(string name, int width, int height)
			: this(width, height)
		{
			mName = name;
		}
	}
}
