// Stand-in only: how Object.Instantiate copies. A GameObject is cloned with its whole hierarchy:
// new components are constructed (so field initializers run), then their serialized fields are
// copied (public ones and [SerializeField] ones, not [NonSerialized], static, readonly or const;
// [Serializable] classes, arrays and lists deep-copied; null strings, arrays, lists and
// [Serializable] objects become empty ones, as the engine's deserialization gives). References to
// objects inside the cloned hierarchy point at the clones; other references are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		const int kMaxDepth = 7;

		public static Object Instantiate(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			GameObject srcRoot = original as GameObject;
			Component srcComp = original as Component;
			if (srcComp != null)
			{
				srcRoot = srcComp.mGameObject;
			}
			if (srcRoot == null)
			{
				Object copy = CloneAsset(original);
				copy.mName = original.mName + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneHierarchy(srcRoot, null, map, sources);
			foreach (Component src in sources)
			{
				CopyComponent(src, (Component)map[src], map);
			}
			root.mName = srcRoot.mName + "(Clone)";
			Transform t = root.mTransform;
			t.mLocalPosition = setPose ? position : srcRoot.mTransform.position;
			t.mLocalRotation = setPose ? rotation : srcRoot.mTransform.rotation;
			t.mLocalScale = srcRoot.mTransform.mLocalScale;

			List<GameObject> all = new List<GameObject>();
			PlayerLoop.CollectHierarchy(root, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in new List<Component>(g.mComponents))
				{
					Behaviour b = c as Behaviour;
					if (b != null)
					{
						PlayerLoop.Register(b);
					}
				}
			}
			if (srcComp != null)
			{
				return map[srcComp];
			}
			return root;
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.mName);
			go.mActive = src.mActive;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.mTransform] = go.mTransform;
			Transform t = go.mTransform;
			t.mLocalPosition = src.mTransform.mLocalPosition;
			t.mLocalRotation = src.mTransform.mLocalRotation;
			t.mLocalScale = src.mTransform.mLocalScale;
			if (parent != null)
			{
				t.mParent = parent;
				parent.mChildren.Add(t);
			}
			foreach (Component c in src.mComponents)
			{
				if (c is Transform || c.mDestroyed)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(copy);
				map[c] = copy;
				sources.Add(c);
			}
			foreach (Transform child in src.mTransform.mChildren)
			{
				if (!child.mDestroyed)
				{
					CloneHierarchy(child.mGameObject, t, map, sources);
				}
			}
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour sb = src as Behaviour;
			if (sb != null)
			{
				((Behaviour)dst).mEnabled = sb.mEnabled;
			}
			if (src.GetType().Assembly == typeof(Object).Assembly && src.GetType().Namespace == "UnityEngine")
			{
				// an engine component: all its own fields
				for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(src);
						Object o = v as Object;
						if (o != null && map.ContainsKey(o))
						{
							v = map[o];
						}
						f.SetValue(dst, v);
					}
				}
				dst.AfterClone(src);
				return;
			}
			CopySerializedFields(src, dst, src.GetType(), map, 0);
		}

		static void CopySerializedFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerializedField(f))
					{
						continue;
					}
					f.SetValue(dst, CloneValue(f.GetValue(src), f.FieldType, map, depth));
				}
			}
		}

		static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
			{
				return false;
			}
			return IsSerializableType(f.FieldType, 0);
		}

		static bool IsSerializableType(Type t, int level)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return level == 0 && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), 1);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return level == 0 && IsSerializableType(t.GetGenericArguments()[0], 1);
			}
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
			{
				return false;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine")
			{
				return true;
			}
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (declared == typeof(string))
			{
				return v ?? "";
			}
			if (declared.IsPrimitive || declared.IsEnum)
			{
				return v;
			}
			if (typeof(Object).IsAssignableFrom(declared))
			{
				Object o = v as Object;
				if (o != null && map.ContainsKey(o))
				{
					return map[o];
				}
				return v;
			}
			if (declared.IsArray)
			{
				Type et = declared.GetElementType();
				Array src = v as Array;
				Array res = Array.CreateInstance(et, src != null ? src.Length : 0);
				for (int i = 0; i < res.Length; i++)
				{
					res.SetValue(CloneValue(src.GetValue(i), et, map, depth), i);
				}
				return res;
			}
			if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = declared.GetGenericArguments()[0];
				IList res = (IList)Activator.CreateInstance(declared);
				IList src = v as IList;
				if (src != null)
				{
					foreach (object item in src)
					{
						res.Add(CloneValue(item, et, map, depth));
					}
				}
				return res;
			}
			if (declared.IsValueType && declared.Namespace == "UnityEngine")
			{
				return v;
			}
			// a [Serializable] class or struct
			if (depth >= kMaxDepth)
			{
				return declared.IsValueType ? Activator.CreateInstance(declared) : null;
			}
			object copy = CreateInstance(declared);
			if (v != null)
			{
				CopySerializedFields(v, copy, declared, map, depth + 1);
			}
			return copy;
		}

		static object CreateInstance(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		// A copy of an object that is not part of a GameObject (texture, material, data object ...).
		static Object CloneAsset(Object original)
		{
			if (original is ScriptableObject && original.GetType().Namespace != "UnityEngine")
			{
				Object so = (Object)Activator.CreateInstance(original.GetType(), true);
				CopySerializedFields(original, so, original.GetType(), new Dictionary<Object, Object>(), 0);
				return so;
			}
			// MemberwiseClone leaves reference fields, such as arrays and lists, shared between
			// the original and the copy, whereas a copy the engine makes of an asset keeps its own
			// data.
			return original.ShallowCopy();
		}
	}
}
