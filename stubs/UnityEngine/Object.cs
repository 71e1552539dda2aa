// Stand-in for the engine's UnityEngine.Object: base of every engine object. A destroyed object
// compares equal to null, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		// Every live object (scene objects, assets, inactive ones), in creation order.
		internal static List<Object> sLiveObjects = new List<Object>();
		static int sNextInstanceID = 1;

		internal string mName = "";
		internal int mInstanceID;
		internal bool mDestroyed;
		internal bool mDontDestroyOnLoad;
		// Loaded through Resources.Load or an AssetBundle: UnloadUnusedAssets may unload it.
		internal bool mLoadedAsset;

		public Object()
		{
			mInstanceID = sNextInstanceID++;
			sLiveObjects.Add(this);
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return mName;
		}

		internal virtual void SetName(string value)
		{
			mName = value;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNullOrDestroyed(Object o)
		{
			return (object)o == null || o.mDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNullOrDestroyed(x);
			bool yNull = IsNullOrDestroyed(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNullOrDestroyed(exists);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return mInstanceID;
		}

		// A copy (of the whole hierarchy, for a GameObject or Component) that is live in the scene.
		public static Object Instantiate(Object original)
		{
			return ObjectCloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ObjectCloner.Instantiate(original, true, position, rotation);
		}

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.mInstanceID = sNextInstanceID++;
			copy.mDestroyed = false;
			copy.mDontDestroyOnLoad = false;
			copy.mLoadedAsset = false;
			sLiveObjects.Add(copy);
			return copy;
		}

		internal static bool IsAsset(Object o)
		{
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (c != null)
			{
				go = c.mGameObject;
			}
			if (go != null)
			{
				return go.mIsAsset;
			}
			return o.mLoadedAsset;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		// Destroyed at the end of the frame (after t seconds), as in the engine.
		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
			{
				return;
			}
			if (IsAsset(obj))
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			PlayerLoop.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (obj == null)
			{
				return;
			}
			if (IsAsset(obj) && !allowDestroyingAssets)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			PlayerLoop.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target == null)
			{
				return;
			}
			Component c = target as Component;
			if (c != null && c.mGameObject != null)
			{
				target = c.mGameObject.mTransform.root.mGameObject;
			}
			target.mDontDestroyOnLoad = true;
		}

		// An array whose element type is the asked type, as in the engine.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (Object o in sLiveObjects)
			{
				if (o.mDestroyed || !type.IsInstanceOfType(o) || IsAsset(o))
				{
					continue;
				}
				GameObject go = o as GameObject;
				Component c = o as Component;
				if (c != null)
				{
					go = c.mGameObject;
					if (go == null)
					{
						continue;
					}
				}
				if (go != null && !go.mActive)
				{
					continue;
				}
				list.Add(o);
			}
			return GameObject.ToTypedArray<Object>(list, type);
		}
	}
}
