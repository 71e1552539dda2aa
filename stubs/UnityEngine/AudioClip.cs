// Stand-in for the engine's AudioClip: a sound known by name and length (no samples are kept).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float mLength = 1f;

		// Stand-in only: a clip made by the host.
		public AudioClip(string name, float length)
		{
			mName = name;
			mLength = length;
		}

		public float length { get { return mLength; } }
	}
}
