// Stand-in for the engine's Animation: named clips that play for their length, with wrap modes and
// CrossFade (the fade itself is instant). PlayerLoop advances the playing states each frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> mStates = new List<AnimationState>();

		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in mStates)
				{
					if (s.mName == name)
					{
						return s;
					}
				}
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in mStates)
				{
					if (s.enabled)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
			{
				Debug.LogError("AddClip: clip is null");
				return;
			}
			RemoveClip(newName);
			mStates.Add(new AnimationState(clip, newName));
		}

		public void RemoveClip(string clipName)
		{
			AnimationState s = this[clipName];
			if (s != null)
			{
				mStates.Remove(s);
			}
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s != null ? s.clip : null;
		}

		public bool Play()
		{
			return Play(PlayMode.StopSameLayer);
		}

		public bool Play(PlayMode mode)
		{
			if (clip == null)
			{
				return false;
			}
			AnimationState s = null;
			foreach (AnimationState st in mStates)
			{
				if (st.clip == clip)
				{
					s = st;
					break;
				}
			}
			if (s == null)
			{
				AddClip(clip, clip.name);
				s = this[clip.name];
			}
			return Play(s.name, mode);
		}

		// A state that is already playing goes on without rewinding, as in the engine.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in mStates)
			{
				if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer))
				{
					other.enabled = false;
					other.time = 0f;
				}
			}
			if (!s.enabled)
			{
				s.enabled = true;
				s.time = 0f;
			}
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public void Stop()
		{
			foreach (AnimationState s in mStates)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(mStates).GetEnumerator();
		}

		internal override void EngineEnable()
		{
			if (playAutomatically && clip != null && !isPlaying)
			{
				Play();
			}
		}

		internal override void AfterClone(Component src)
		{
			Animation from = (Animation)src;
			mStates = new List<AnimationState>();
			foreach (AnimationState s in from.mStates)
			{
				mStates.Add(s.Clone());
			}
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in mStates)
			{
				s.Advance(deltaTime);
			}
		}
	}
}
