// Stand-in for the engine's Resources: Load looks up what the host registered under a path
// (Register); FindObjectsOfTypeAll lists every live object of a type, assets and inactive ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Resources
	{
		static Dictionary<string, Func<Object>> sRegistry = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		// Stand-in only (host): what Load gives for a path. The builder is called on the first Load
		// (and again after UnloadUnusedAssets has unloaded an unused result).
		public static void Register(string path, Func<Object> builder)
		{
			sRegistry[path] = builder;
			sLoaded.Remove(path);
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Func<Object> builder;
			if (path == null || !sRegistry.TryGetValue(path, out builder))
			{
				return null;
			}
			Object asset;
			if (!sLoaded.TryGetValue(path, out asset) || asset == null)
			{
				asset = builder();
				if (asset == null)
				{
					return null;
				}
				MarkLoadedAsset(asset);
				sLoaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		// An array whose element type is the asked type (so `as Texture[]` works), as in the engine.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (Object o in Object.sLiveObjects)
			{
				if (!o.mDestroyed && type.IsInstanceOfType(o))
				{
					list.Add(o);
				}
			}
			return GameObject.ToTypedArray<Object>(list, type);
		}

		// Destroys the loaded assets (from Load or an AssetBundle) that nothing references: the scene's
		// objects, the objects made at run time, the static fields of the game's classes and the running
		// coroutines are searched for references.
		public static void UnloadUnusedAssets()
		{
			HashSet<object> seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
			Stack<object> work = new Stack<object>();
			foreach (Object o in Object.sLiveObjects)
			{
				if (!o.mDestroyed && !o.mLoadedAsset)
				{
					work.Push(o);
				}
			}
			foreach (object routine in PlayerLoop.RunningRoutines())
			{
				work.Push(routine);
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string an = a.GetName().Name;
				if (an.StartsWith("System") || an.StartsWith("Microsoft") || an.StartsWith("xunit") || an == "mscorlib" || an == "netstandard" || a.IsDynamic)
				{
					continue;
				}
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null || t.Namespace == "UnityEngine" || t.ContainsGenericParameters)
					{
						continue;
					}
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsLiteral && !f.FieldType.IsPrimitive && f.FieldType != typeof(string))
						{
							work.Push(f.GetValue(null));
						}
					}
				}
			}
			while (work.Count > 0)
			{
				Visit(work.Pop(), seen, work);
			}
			List<Object> unused = new List<Object>();
			foreach (Object o in Object.sLiveObjects)
			{
				if (o.mLoadedAsset && !o.mDestroyed && !seen.Contains(o))
				{
					unused.Add(o);
				}
			}
			foreach (Object o in unused)
			{
				if (!o.mDestroyed)
				{
					PlayerLoop.DestroyNow(o);
				}
			}
		}

		static void Visit(object o, HashSet<object> seen, Stack<object> work)
		{
			if (o == null || !seen.Add(o))
			{
				return;
			}
			Type t = o.GetType();
			if (t.IsPrimitive || t.IsEnum || o is string || o is Type || o is MemberInfo || o is Assembly || o is System.Threading.Thread)
			{
				return;
			}
			Object uo = o as Object;
			if (uo != null && uo.mDestroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			if (go != null)
			{
				// a part of a hierarchy keeps the whole of it
				work.Push(go.mTransform.root.mGameObject);
				foreach (Component c in go.mComponents)
				{
					work.Push(c);
				}
				foreach (Transform child in go.mTransform.mChildren)
				{
					work.Push(child.mGameObject);
				}
				return;
			}
			Component comp = o as Component;
			if (comp != null && comp.mGameObject != null)
			{
				work.Push(comp.mGameObject);
			}
			Delegate d = o as Delegate;
			if (d != null)
			{
				foreach (Delegate part in d.GetInvocationList())
				{
					work.Push(part.Target);
				}
				return;
			}
			Array arr = o as Array;
			if (arr != null)
			{
				Type et = t.GetElementType();
				if (!et.IsPrimitive && et != typeof(string))
				{
					foreach (object item in arr)
					{
						work.Push(item);
					}
				}
				return;
			}
			if (t.Namespace != null && t.Namespace.StartsWith("System"))
			{
				IDictionary dict = o as IDictionary;
				if (dict != null)
				{
					foreach (DictionaryEntry e in dict)
					{
						work.Push(e.Key);
						work.Push(e.Value);
					}
					return;
				}
				IEnumerable seq = o as IEnumerable;
				if (seq != null)
				{
					foreach (object item in seq)
					{
						work.Push(item);
					}
					return;
				}
			}
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
			{
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.FieldType.IsPrimitive && f.FieldType != typeof(string))
					{
						work.Push(f.GetValue(o));
					}
				}
			}
		}

		// An asset that came from Load or a bundle (a prefab with all its parts).
		internal static void MarkLoadedAsset(Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null)
			{
				if (!go.mIsAsset)
				{
					PlayerLoop.MakeAsset(go);
				}
				List<GameObject> all = new List<GameObject>();
				PlayerLoop.CollectHierarchy(go, all);
				foreach (GameObject g in all)
				{
					g.mLoadedAsset = true;
					foreach (Component c in g.mComponents)
					{
						c.mLoadedAsset = true;
					}
				}
				return;
			}
			asset.mLoadedAsset = true;
		}

		internal static void Reset()
		{
			sRegistry.Clear();
			sLoaded.Clear();
		}
	}
}
