// Stand-in for the engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		internal bool mAwakeCalled;
		// OnEnable has been called and OnDisable not since.
		internal bool mEnableNotified;

		// OnEnable/OnDisable follow at once on a live object.
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
				{
					return;
				}
				mEnabled = value;
				PlayerLoop.Refresh(this);
			}
		}

		// What the engine does for this kind of behaviour on Awake, OnEnable, OnDisable and OnDestroy
		// (nothing unless a subclass says so).
		internal virtual void EngineAwake()
		{
		}

		internal virtual void EngineEnable()
		{
		}

		internal virtual void EngineDisable()
		{
		}

		internal virtual void EngineDestroy()
		{
		}
	}
}
