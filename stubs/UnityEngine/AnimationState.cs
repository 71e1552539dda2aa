// Stand-in for the engine's AnimationState: the play state of one clip in an Animation (time,
// speed, wrap mode, whether it plays).
namespace UnityEngine
{
	public sealed class AnimationState : TrackedReference
	{
		internal AnimationClip mClip;
		internal string mName;

		public bool enabled;
		public float time;
		public float speed = 1f;
		public float weight = 1f;
		public int layer;
		public WrapMode wrapMode = WrapMode.Default;

		internal AnimationState(AnimationClip clip, string name)
		{
			mClip = clip;
			mName = name;
			if (clip != null)
			{
				wrapMode = clip.wrapMode;
			}
		}

		public string name { get { return mName; } }

		public AnimationClip clip { get { return mClip; } }

		public float length { get { return mClip != null ? mClip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
		}

		internal AnimationState Clone()
		{
			AnimationState s = new AnimationState(mClip, mName);
			s.enabled = enabled;
			s.time = time;
			s.speed = speed;
			s.weight = weight;
			s.layer = layer;
			s.wrapMode = wrapMode;
			return s;
		}

		// Once (and Default) stops at the end and rewinds; Loop, PingPong and ClampForever run on,
		// so normalizedTime passes 1 as in the engine.
		internal void Advance(float deltaTime)
		{
			if (!enabled)
			{
				return;
			}
			time += deltaTime * speed;
			if ((wrapMode == WrapMode.Default || wrapMode == WrapMode.Once) && time >= length)
			{
				enabled = false;
				time = 0f;
			}
		}
	}
}
