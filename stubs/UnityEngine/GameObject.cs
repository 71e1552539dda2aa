// Stand-in for the engine's GameObject: a named object in the scene (or a prefab asset) holding
// components, with the engine's per-object active flag of the era.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActive = true;
		internal bool mIsAsset;
		string mTag = "Untagged";

		public int layer;

		public GameObject(string name)
		{
			mName = name;
			mTransform = new Transform();
			AttachComponent(mTransform);
		}

		public Transform transform { get { return mTransform; } }

		public string tag
		{
			get { return mTag; }
			set { mTag = value; }
		}

		public bool CompareTag(string tag)
		{
			return mTag == tag;
		}

		// This object only, as in the engine of the era: children keep their own flag. An inactive
		// object's scripts get no Update; OnEnable/OnDisable follow the change.
		public bool active
		{
			get { return mActive; }
			set
			{
				if (mActive == value)
				{
					return;
				}
				mActive = value;
				PlayerLoop.OnActiveChanged(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			PlayerLoop.CollectHierarchy(this, all);
			foreach (GameObject go in all)
			{
				if (!go.mDestroyed)
				{
					go.active = state;
				}
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal void AttachComponent(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
		}

		// Awake and OnEnable follow at once on a live object (at EndLoad while the host loads).
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return mTransform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			Behaviour b = c as Behaviour;
			if (b != null)
			{
				PlayerLoop.Register(b);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (!c.mDestroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		// By class name, as the engine's GetComponent(string).
		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents)
			{
				if (!c.mDestroyed && c.GetType().Name == type)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in mComponents)
			{
				T t = c as T;
				if (t != null && !c.mDestroyed)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, list);
			T[] res = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				res[i] = (T)list[i];
			}
			return res;
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (includeInactive || mActive)
			{
				foreach (Component c in mComponents)
				{
					if (!c.mDestroyed && type.IsInstanceOfType(c))
					{
						list.Add(c);
					}
				}
			}
			foreach (Transform child in mTransform.mChildren)
			{
				child.gameObject.CollectInChildren(type, includeInactive, list);
			}
		}

		// An array whose element type is the asked type, so that callers may cast it, as in the engine.
		internal static T[] ToTypedArray<T>(List<T> list, Type elementType)
		{
			T[] res = (T[])Array.CreateInstance(elementType, list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				res[i] = list[i];
			}
			return res;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// Calls the method (any visibility, 0 or 1 parameter) on every script of this object;
		// with RequireReceiver and no receiver the engine's error is logged.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			int receivers = 0;
			if (mActive && !mDestroyed)
			{
				receivers = Deliver(methodName, value);
			}
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		int Deliver(string methodName, object value)
		{
			int receivers = 0;
			foreach (Component c in new List<Component>(mComponents))
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.mDestroyed)
				{
					continue;
				}
				if (PlayerLoop.FindMethods(mb.GetType(), methodName).Length > 0)
				{
					receivers++;
					PlayerLoop.CallScript(mb, methodName, value);
				}
			}
			return receivers;
		}

		// Active scene objects only; a name with '/' is a path from a root object.
		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			string first = name.TrimStart('/');
			string rest = null;
			int slash = first.IndexOf('/');
			if (slash >= 0)
			{
				rest = first.Substring(slash + 1);
				first = first.Substring(0, slash);
			}
			foreach (Object o in sLiveObjects)
			{
				GameObject go = o as GameObject;
				if (go == null || go.mDestroyed || go.mIsAsset || go.mName != first)
				{
					continue;
				}
				if (rest == null)
				{
					if (go.mActive)
					{
						return go;
					}
					continue;
				}
				if (go.mTransform.mParent != null)
				{
					continue;
				}
				Transform t = go.mTransform.Find(rest);
				if (t != null && t.mGameObject.mActive)
				{
					return t.mGameObject;
				}
			}
			return null;
		}

		// Stand-in only: a GameObject that is an asset (a prefab), not in the scene. It never gets
		// Awake or Update; Instantiate makes live scene copies of it. Children of a prefab are made
		// with CreateAsset too.
		public static GameObject CreateAsset(string name)
		{
			GameObject go = new GameObject(name);
			go.mIsAsset = true;
			return go;
		}

		public bool isAsset { get { return mIsAsset; } }
	}
}
