// Stand-in for the engine's AnimationClip: an animation known by name and length in seconds.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		internal float mLength = 1f;

		public WrapMode wrapMode = WrapMode.Default;

		// Stand-in only: a clip made by the host.
		public AnimationClip(string name, float length)
		{
			mName = name;
			mLength = length;
		}

		public float length { get { return mLength; } }
	}
}
