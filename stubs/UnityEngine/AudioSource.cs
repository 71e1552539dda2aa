// Stand-in for the engine's AudioSource: records what plays (clip, loop, mute, volume) and writes
// "audio: play <clip> on <object>" style lines to the log. A clip that does not loop stops after its length.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		[SerializeField] bool mMute;
		public float volume = 1f;
		public float pitch = 1f;
		public bool playOnAwake = true;

		internal bool mPlaying;
		internal float mTime;

		public bool isPlaying { get { return mPlaying; } }

		public bool mute
		{
			get { return mMute; }
			set
			{
				if (value != mMute)
				{
					Debug.Log("audio: " + (value ? "mute " : "unmute ") + name);
				}
				mMute = value;
			}
		}

		public void Play()
		{
			mPlaying = true;
			mTime = 0f;
			Debug.Log("audio: play " + ClipName(clip) + " on " + name + Flags());
		}

		public void Stop()
		{
			if (mPlaying)
			{
				Debug.Log("audio: stop " + ClipName(clip) + " on " + name);
			}
			mPlaying = false;
			mTime = 0f;
		}

		string Flags()
		{
			string s = "";
			if (loop)
			{
				s += " loop";
			}
			if (mMute)
			{
				s += " muted";
			}
			if (volume != 1f)
			{
				s += " volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
			}
			return s.Length > 0 ? " (" + s.Substring(1) + ")" : "";
		}

		static string ClipName(AudioClip c)
		{
			return c != null ? c.name : "(no clip)";
		}

		internal override void EngineEnable()
		{
			if (playOnAwake && clip != null)
			{
				Play();
			}
		}

		internal override void EngineDisable()
		{
			Stop();
		}

		internal override void AfterClone(Component src)
		{
			mPlaying = false;
			mTime = 0f;
		}

		internal void Advance(float deltaTime)
		{
			if (!mPlaying)
			{
				return;
			}
			mTime += deltaTime * pitch;
			if (!loop && (clip == null || mTime >= clip.length))
			{
				mPlaying = false;
				mTime = 0f;
			}
		}
	}
}
