// Stand-in for the engine's Component: something attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject != null ? mGameObject.transform : null; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal override string GetName()
		{
			return mGameObject != null ? mGameObject.name : mName;
		}

		internal override void SetName(string value)
		{
			if (mGameObject != null)
			{
				mGameObject.name = value;
			}
			else
			{
				mName = value;
			}
		}

		// After Instantiate copied an engine component's fields from src.
		internal virtual void AfterClone(Component src)
		{
		}

		public bool CompareTag(string tag)
		{
			return mGameObject != null && mGameObject.CompareTag(tag);
		}

		public T GetComponent<T>() where T : Component
		{
			return mGameObject != null ? mGameObject.GetComponent<T>() : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return mGameObject != null ? mGameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (mGameObject != null)
			{
				mGameObject.SendMessage(methodName, value, options);
			}
		}
	}
}
