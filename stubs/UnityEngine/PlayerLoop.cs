// Stand-in only: the engine's player loop, driven by the host. Frame() runs one frame at a fixed
// Time.deltaTime (frameTime, 1/30 s unless set): pending Awake/OnEnable, Start before the first
// Update, Update, coroutines, trigger overlaps (OnTriggerEnter/OnTriggerExit), animation and audio
// time, LateUpdate, OnGUI, then the objects destroyed during the frame (OnDisable, OnDestroy).
// An exception in a script's callback is logged and the loop goes on, as in the engine.
// Objects the host makes before the first frame, or between BeginLoad and EndLoad, get Awake and
// OnEnable only at EndLoad (or the next frame), after the host has set their fields, as a scene
// load does; at run time AddComponent and Instantiate call them at once. Reset clears everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static bool sLoading = true;
		static bool sInFrame;
		static bool sQuitSent;
		// Behaviours of scene objects, in creation order.
		static List<Behaviour> sBehaviours = new List<Behaviour>();
		static List<Coroutine> sCoroutines = new List<Coroutine>();
		static List<Object> sDestroyObjects = new List<Object>();
		static List<float> sDestroyTimes = new List<float>();
		static HashSet<long> sOverlaps = new HashSet<long>();
		static Dictionary<long, Collider[]> sOverlapPairs = new Dictionary<long, Collider[]>();
		static Dictionary<string, MethodInfo[]> sMethods = new Dictionary<string, MethodInfo[]>();
		static object[] sNoArgs = new object[0];

		public static float frameTime
		{
			get { return Time.sFrameTime; }
			set { Time.sFrameTime = value; }
		}

		public static void BeginLoad()
		{
			sLoading = true;
		}

		public static void EndLoad()
		{
			if (!sLoading)
			{
				return;
			}
			sLoading = false;
			bool wasInFrame = sInFrame;
			sInFrame = true;
			for (int i = 0; i < sBehaviours.Count; i++)
			{
				Refresh(sBehaviours[i]);
			}
			sInFrame = wasInFrame;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		public static void Frame()
		{
			sInFrame = true;
			Time.sFrameCount++;
			if (Time.sFrameCount > 1)
			{
				Time.sTime += Time.deltaTime;
				Time.sRealtime += Time.sFrameTime;
			}
			Input.BeginFrame();
			EndLoad();

			// Start, also for scripts made by other scripts' Start.
			for (int i = 0; i < sBehaviours.Count; i++)
			{
				MonoBehaviour mb = sBehaviours[i] as MonoBehaviour;
				if (mb != null && mb.mEnableNotified && !mb.mStartCalled && !mb.mDestroyed)
				{
					mb.mStartCalled = true;
					object r = CallScript(mb, "Start", null);
					IEnumerator routine = r as IEnumerator;
					if (routine != null && !mb.mDestroyed)
					{
						mb.StartCoroutine(routine);
					}
				}
			}

			// Only Update and LateUpdate are called each frame: there is no FixedUpdate and no
			// physics step, which the engine runs before Update at its fixed timestep.
			CallAll("Update");
			ResumeCoroutines();
			CheckTriggers();
			AdvanceAnimationAndAudio();
			CallAll("LateUpdate");
			DrawGUI();
			DestroyDue();
			Input.EndFrame();
			if (Application.isQuitRequested && !sQuitSent)
			{
				sQuitSent = true;
				Broadcast("OnApplicationQuit", null);
			}
			sInFrame = false;
		}

		// Calls a method (0 or 1 parameter) on every awake script of an active scene object, as the
		// engine does for OnApplicationPause and OnApplicationQuit.
		public static void Broadcast(string methodName, object value)
		{
			int count = sBehaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour mb = sBehaviours[i] as MonoBehaviour;
				if (mb != null && mb.mAwakeCalled && !mb.mDestroyed && mb.mGameObject.mActive)
				{
					CallScript(mb, methodName, value);
				}
			}
		}

		// Forgets every object and all the stand-in's static state (for tests run one after another).
		public static void Reset()
		{
			foreach (Object o in Object.sLiveObjects)
			{
				o.mDestroyed = true;
			}
			Object.sLiveObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sDestroyObjects.Clear();
			sDestroyTimes.Clear();
			sOverlaps.Clear();
			sOverlapPairs.Clear();
			sLoading = true;
			sInFrame = false;
			sQuitSent = false;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			Debug.Reset();
			GUI.Reset();
			Resources.Reset();
			AssetBundle.Reset();
			Shader.Reset();
			Random.Reset();
		}

		// A behaviour was added to a scene object.
		internal static void Register(Behaviour b)
		{
			if (b.mGameObject == null || b.mGameObject.mIsAsset)
			{
				return;
			}
			sBehaviours.Add(b);
			Refresh(b);
		}

		// Turns a scene object that has not woken yet (and its children) into an asset.
		internal static void MakeAsset(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			CollectHierarchy(go, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.mComponents)
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.mAwakeCalled)
					{
						Debug.LogError("A live object cannot become part of a prefab: " + g.name);
						return;
					}
				}
			}
			foreach (GameObject g in all)
			{
				g.mIsAsset = true;
				foreach (Component c in g.mComponents)
				{
					Behaviour b = c as Behaviour;
					if (b != null)
					{
						sBehaviours.Remove(b);
					}
				}
			}
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable in line with its object's active flag and its
		// enabled flag (nothing while loading, nothing for assets).
		internal static void Refresh(Behaviour b)
		{
			GameObject go = b.mGameObject;
			if (sLoading || b.mDestroyed || go == null || go.mIsAsset)
			{
				return;
			}
			bool live = go.mActive && !go.mDestroyed;
			if (live && !b.mAwakeCalled)
			{
				b.mAwakeCalled = true;
				SafeCall(b, 0);
				if (b.mDestroyed)
				{
					return;
				}
				live = go.mActive && !go.mDestroyed;
			}
			bool want = live && b.mAwakeCalled && b.mEnabled && !b.mDestroyed;
			if (want && !b.mEnableNotified)
			{
				b.mEnableNotified = true;
				SafeCall(b, 1);
			}
			else if (!want && b.mEnableNotified)
			{
				b.mEnableNotified = false;
				SafeCall(b, 2);
			}
		}

		// 0 Awake, 1 OnEnable, 2 OnDisable, 3 OnDestroy.
		static void SafeCall(Behaviour b, int which)
		{
			try
			{
				switch (which)
				{
					case 0: b.EngineAwake(); break;
					case 1: b.EngineEnable(); break;
					case 2: b.EngineDisable(); break;
					case 3: b.EngineDestroy(); break;
				}
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static void OnActiveChanged(GameObject go)
		{
			foreach (Component c in new List<Component>(go.mComponents))
			{
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					Refresh(b);
					if (!go.mActive)
					{
						StopCoroutines(b);
					}
				}
			}
		}

		static void CallAll(string methodName)
		{
			int count = sBehaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour mb = sBehaviours[i] as MonoBehaviour;
				if (mb != null && mb.mEnableNotified && mb.mStartCalled && !mb.mDestroyed)
				{
					CallScript(mb, methodName, null);
				}
			}
		}

		static void DrawGUI()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			int count = sBehaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour mb = sBehaviours[i] as MonoBehaviour;
				if (mb != null && mb.mEnableNotified && mb.mStartCalled && !mb.mDestroyed && FindMethod(mb.GetType(), "OnGUI", 0) != null)
				{
					list.Add(mb);
				}
			}
			// Higher GUI.depth is drawn first (further back); ties keep creation order.
			List<MonoBehaviour> sorted = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in list)
			{
				int at = sorted.Count;
				while (at > 0 && sorted[at - 1].mGuiDepth < mb.mGuiDepth)
				{
					at--;
				}
				sorted.Insert(at, mb);
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in sorted)
			{
				if (mb.mDestroyed || !mb.mEnableNotified)
				{
					continue;
				}
				GUI.BeginCall(mb, mb.mGuiDepth);
				// OnGUI runs once per frame here; the engine calls it once for each GUI event,
				// such as repaint and each input event, with a layout pass before each unless
				// useGUILayout is off.
				CallScript(mb, "OnGUI", null);
				mb.mGuiDepth = GUI.depth;
				GUI.EndCall();
			}
			GUI.EndFrame();
		}

		static void AdvanceAnimationAndAudio()
		{
			float dt = Time.deltaTime;
			int count = sBehaviours.Count;
			for (int i = 0; i < count; i++)
			{
				Behaviour b = sBehaviours[i];
				if (!b.mEnableNotified || b.mDestroyed)
				{
					continue;
				}
				Animation anim = b as Animation;
				if (anim != null)
				{
					anim.Advance(dt);
				}
				AudioSource src = b as AudioSource;
				if (src != null)
				{
					src.Advance(dt);
				}
			}
		}

		// ---- scripts' methods

		// The method of that name with that many parameters (any visibility, most derived first).
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			foreach (MethodInfo m in FindMethods(type, name))
			{
				if (m.GetParameters().Length == paramCount)
				{
					return m;
				}
			}
			return null;
		}

		// The methods of that name with 0 or 1 parameter, most derived first.
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (sMethods.TryGetValue(key, out found))
			{
				return found;
			}
			List<MethodInfo> list = new List<MethodInfo>();
			List<string> seen = new List<string>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
					{
						continue;
					}
					// an override or a hiding method covers the base class's declaration
					string sig = m.GetParameters().Length == 0 ? "" : m.GetParameters()[0].ParameterType.FullName;
					if (!seen.Contains(sig))
					{
						seen.Add(sig);
						list.Add(m);
					}
				}
			}
			found = list.ToArray();
			sMethods[key] = found;
			return found;
		}

		// Calls a script's method with no argument or one; returns what it returned. Exceptions are logged.
		internal static object CallScript(MonoBehaviour mb, string methodName, object arg)
		{
			MethodInfo m = arg == null ? FindMethod(mb.GetType(), methodName, 0) : null;
			if (m == null)
			{
				m = FindMethod(mb.GetType(), methodName, 1);
				if (m == null)
				{
					m = FindMethod(mb.GetType(), methodName, 0);
				}
			}
			if (m == null)
			{
				return null;
			}
			return Invoke(mb, m, arg);
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object[] args = sNoArgs;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg == null && pt.IsValueType)
				{
					arg = Activator.CreateInstance(pt);
				}
				else if (arg != null && !pt.IsInstanceOfType(arg))
				{
					Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": the argument " + arg.GetType().Name + " does not fit " + pt.Name);
					return null;
				}
				args = new object[] { arg };
			}
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException != null ? e.InnerException : e);
			}
			return null;
		}

		internal static void LogException(Exception e)
		{
			Debug.LogException(e);
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			if (owner.mGameObject == null || owner.mDestroyed || owner.mGameObject.mIsAsset || !owner.mGameObject.mActive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.mFinished = true;
				return co;
			}
			sCoroutines.Add(co);
			Step(co);
			return co;
		}

		internal static List<IEnumerator> RunningRoutines()
		{
			List<IEnumerator> list = new List<IEnumerator>();
			foreach (Coroutine co in sCoroutines)
			{
				if (!co.mFinished)
				{
					list.Add(co.mRoutine);
				}
			}
			return list;
		}

		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Coroutine co in sCoroutines)
			{
				if (co.mOwner == owner)
				{
					co.mFinished = true;
				}
			}
		}

		static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				co.mFinished = true;
				return;
			}
			object current = co.mRoutine.Current;
			co.mWaitFor = null;
			co.mWaitUntil = 0f;
			co.mWaitFrame = Time.sFrameCount;
			WaitForSeconds wait = current as WaitForSeconds;
			Coroutine other = current as Coroutine;
			// Every other yielded value, null included, resumes after the next frame's Update; the
			// engine resumes WaitForEndOfFrame after rendering and WaitForFixedUpdate after a
			// physics step instead.
			if (wait != null)
			{
				co.mWaitUntil = Time.sTime + wait.mSeconds;
			}
			else if (other != null)
			{
				co.mWaitFor = other;
			}
		}

		static void ResumeCoroutines()
		{
			List<Coroutine> list = new List<Coroutine>(sCoroutines);
			foreach (Coroutine co in list)
			{
				if (co.mFinished)
				{
					continue;
				}
				MonoBehaviour owner = co.mOwner;
				if (owner.mDestroyed || owner.mGameObject == null || !owner.mGameObject.mActive)
				{
					co.mFinished = true;
					continue;
				}
				bool ready;
				if (co.mWaitFor != null)
				{
					ready = co.mWaitFor.mFinished;
				}
				else
				{
					ready = Time.sFrameCount > co.mWaitFrame && Time.sTime + 1E-04f >= co.mWaitUntil;
				}
				if (ready)
				{
					Step(co);
				}
			}
			sCoroutines.RemoveAll(delegate(Coroutine c) { return c.mFinished; });
		}

		// ---- triggers

		static void CheckTriggers()
		{
			List<Collider> cols = Physics.LiveColliders();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i];
					Collider b = cols[j];
					// A pair fires here with no Rigidbody on either object, and only
					// OnTriggerEnter and OnTriggerExit are sent, after Update; the engine needs a
					// Rigidbody on one of the two, also sends OnTriggerStay, and sends all three
					// in its physics step before Update.
					if (!a.isTrigger && !b.isTrigger)
					{
						continue;
					}
					if (a.mGameObject == b.mGameObject || !Physics.Overlap(a, b))
					{
						continue;
					}
					long key = PairKey(a, b);
					now.Add(key);
					if (!sOverlaps.Contains(key))
					{
						sOverlapPairs[key] = new Collider[] { a, b };
						SendTrigger(a, b, "OnTriggerEnter");
						SendTrigger(b, a, "OnTriggerEnter");
					}
				}
			}
			foreach (long key in sOverlaps)
			{
				if (!now.Contains(key))
				{
					Collider[] pair;
					if (sOverlapPairs.TryGetValue(key, out pair))
					{
						sOverlapPairs.Remove(key);
						if (!pair[0].mDestroyed && !pair[1].mDestroyed)
						{
							SendTrigger(pair[0], pair[1], "OnTriggerExit");
							SendTrigger(pair[1], pair[0], "OnTriggerExit");
						}
					}
				}
			}
			sOverlaps = now;
		}

		static long PairKey(Collider a, Collider b)
		{
			long x = Math.Min(a.mInstanceID, b.mInstanceID);
			long y = Math.Max(a.mInstanceID, b.mInstanceID);
			return (x << 32) | y;
		}

		// To every script of the collider's object, disabled ones too, as in the engine.
		static void SendTrigger(Collider self, Collider other, string methodName)
		{
			if (self.mDestroyed || self.mGameObject == null || !self.mGameObject.mActive)
			{
				return;
			}
			foreach (Component c in new List<Component>(self.mGameObject.mComponents))
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.mDestroyed && mb.mAwakeCalled)
				{
					MethodInfo m = FindMethod(mb.GetType(), methodName, 1);
					if (m != null)
					{
						Invoke(mb, m, other);
					}
				}
			}
		}

		// ---- destruction

		internal static void QueueDestroy(Object obj, float delay)
		{
			sDestroyObjects.Add(obj);
			sDestroyTimes.Add(Time.sTime + delay);
		}

		static void DestroyDue()
		{
			// objects destroyed by OnDestroy calls go in the same pass
			for (int i = 0; i < sDestroyObjects.Count; i++)
			{
				if (sDestroyTimes[i] <= Time.sTime + 1E-05f)
				{
					Object o = sDestroyObjects[i];
					sDestroyObjects.RemoveAt(i);
					sDestroyTimes.RemoveAt(i);
					i--;
					DestroyNow(o);
				}
			}
			sBehaviours.RemoveAll(delegate(Behaviour b) { return b.mDestroyed; });
			Object.sLiveObjects.RemoveAll(delegate(Object o) { return o.mDestroyed; });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				CollectHierarchy(go, all);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.mComponents)
					{
						Behaviour b = c as Behaviour;
						if (b != null && b.mEnableNotified)
						{
							b.mEnableNotified = false;
							SafeCall(b, 2);
						}
					}
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in new List<Component>(g.mComponents))
					{
						Behaviour b = c as Behaviour;
						if (b != null && b.mAwakeCalled)
						{
							SafeCall(b, 3);
						}
					}
				}
				Transform parent = go.mTransform.mParent;
				if (parent != null)
				{
					parent.mChildren.Remove(go.mTransform);
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.mComponents)
					{
						Behaviour b = c as Behaviour;
						if (b != null)
						{
							StopCoroutines(b);
						}
						c.mDestroyed = true;
					}
					g.mDestroyed = true;
				}
			}
			else if (comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
					return;
				}
				Behaviour b = comp as Behaviour;
				if (b != null)
				{
					if (b.mEnableNotified)
					{
						b.mEnableNotified = false;
						SafeCall(b, 2);
					}
					if (b.mAwakeCalled)
					{
						SafeCall(b, 3);
					}
					StopCoroutines(b);
				}
				if (comp.mGameObject != null)
				{
					comp.mGameObject.mComponents.Remove(comp);
				}
				comp.mDestroyed = true;
			}
			else
			{
				obj.mDestroyed = true;
			}
			if (!sInFrame)
			{
				Object.sLiveObjects.RemoveAll(delegate(Object o) { return o.mDestroyed; });
				sBehaviours.RemoveAll(delegate(Behaviour b) { return b.mDestroyed; });
			}
		}

		internal static void CollectHierarchy(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.mTransform.mChildren)
			{
				CollectHierarchy(child.mGameObject, list);
			}
		}
	}
}
