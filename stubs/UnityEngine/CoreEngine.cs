// Stand-in for the Unity player loop: MonoBehaviour with its messages (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit/Focus), coroutines (null,
// WaitForSeconds, WaitForEndOfFrame, nested coroutines, custom yield instructions), Time, and
// Engine: the one class that the host and the tests call to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		internal void ResetRuntimeState()
		{
			awoken = started = false;
			coroutines = new List<Coroutine>();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A routine runs to its first yield here even while its object is inactive; Unity
			// refuses to start it then and logs an error.
			Coroutine c = new Coroutine(this, routine);
			coroutines.Add(c);
			c.Step(Engine.Phase.Start);
			return c;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.finished = true;
			coroutines.Clear();
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	/// <summary>A running coroutine: a stack of enumerators, resumed by the frame loop.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;
		object waitingOn;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		bool Ready(Engine.Phase phase)
		{
			object w = waitingOn;
			if (w == null) return phase != Engine.Phase.EndOfFrame;
			if (w is WaitForSeconds) return phase != Engine.Phase.EndOfFrame && Time.time >= resumeAt;
			if (w is WaitForEndOfFrame) return phase == Engine.Phase.EndOfFrame;
			if (phase == Engine.Phase.EndOfFrame) return false;
			if (w is Coroutine) return ((Coroutine)w).finished;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		/// <summary>Runs the coroutine to its next yield if what it waits for is done.</summary>
		internal void Step(Engine.Phase phase)
		{
			if (finished) return;
			if (phase != Engine.Phase.Start && !Ready(phase)) return;
			waitingOn = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish();
					return;
				}
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) { stack.Push((IEnumerator)y); continue; }
				waitingOn = y;
				if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				if (y is Coroutine && ((Coroutine)y).finished) { waitingOn = null; continue; }
				return;
			}
			Finish();
		}

		void Finish()
		{
			finished = true;
			owner.coroutines.Remove(this);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Time
	{
		/// <summary>Seconds of one frame at a time scale of 1; the host and tests may change it.</summary>
		public static float frameLength = 1f / 30f;
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	/// <summary>The player loop. The host and the tests call <see cref="RunFrames"/> (or
	/// <see cref="Step"/>) to advance the game, and <see cref="Reset"/> to start a fresh scene.</summary>
	public static class Engine
	{
		internal enum Phase { Start, Update, EndOfFrame }

		static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();

		internal static void Register(GameObject go) { sceneObjects.Add(go); }
		internal static List<GameObject> SceneObjects() { return new List<GameObject>(sceneObjects); }

		/// <summary>Destroys every object and puts the clock back to zero.</summary>
		public static void Reset()
		{
			// OnDisable and OnDestroy may create objects (a singleton's getter): those go too.
			for (int pass = 0; pass < 10 && sceneObjects.Count > 0; pass++)
			{
				foreach (GameObject go in sceneObjects.ToArray()) if (!go.destroyed) DestroyNow(go);
				sceneObjects.RemoveAll(go => go.destroyed);
			}
			sceneObjects.Clear();
			destroyQueue.Clear();
			Time.time = 0f;
			Time.unscaledTime = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
		}

		/// <summary>Runs n frames.</summary>
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

		/// <summary>Runs frames until the given number of game seconds (at the current time scale) has passed.</summary>
		public static void RunSeconds(float seconds)
		{
			float end = Time.unscaledTime + seconds;
			while (Time.unscaledTime < end) Step();
		}

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, end of frame, destroys.</summary>
		public static void Step()
		{
			// No FixedUpdate is ever sent and no physics runs: fixedDeltaTime is only a stored
			// value here, while Unity calls FixedUpdate at that interval.
			Time.frameCount++;
			// Every frame lasts exactly frameLength times timeScale; in Unity deltaTime is the
			// measured time of the last frame, so it varies.
			Time.deltaTime = Time.frameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.frameLength;

			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; CallMessage(b, "Start", null); }
			foreach (MonoBehaviour b in live)
				if (b.isActiveAndEnabled && !b.destroyed) CallMessage(b, "Update", null);
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				if (b.destroyed) continue;
				foreach (Coroutine c in b.coroutines.ToArray()) if (b.gameObject.activeInHierarchy) c.Step(Phase.Update);
			}
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.isActiveAndEnabled && !b.destroyed) CallMessage(b, "LateUpdate", null);
			foreach (MonoBehaviour b in LiveBehaviours())
				foreach (Coroutine c in b.coroutines.ToArray()) if (!b.destroyed) c.Step(Phase.EndOfFrame);
			ProcessDestroys();
		}

		/// <summary>Sends OnApplicationFocus(focus) to every active behaviour, as the phone does when the game loses or regains the screen.</summary>
		public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }

		/// <summary>Sends OnApplicationQuit to every active behaviour, as quitting the game does.</summary>
		public static void Quit() { Broadcast("OnApplicationQuit", null); }

		static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.isActiveAndEnabled) CallMessage(b, message, arg);
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methodCache[key] = m;
			return m;
		}

		internal static void CallMessage(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return;
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return;
			}
			// Any message that returns an enumerator, Update and Awake included, is run as a
			// coroutine here; Unity does this only for Start and some event messages.
			if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
		}

		// ---- activation ----

		internal static void Activate(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; CallMessage(b, "Awake", null); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) CallMessage(b, "OnEnable", null);
		}

		internal static void HierarchyActivationChanged(GameObject go, bool active)
		{
			if (go.destroyed) return;
			if (!active)
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					b.StopAllCoroutines();
					if (b.awoken && b.enabled) CallMessage(b, "OnDisable", null);
				}
			}
			else
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!go.activeInHierarchy) return;
					Activate(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) HierarchyActivationChanged(child.gameObject, active);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			if (enabled) Activate(mb); else if (mb.awoken) CallMessage(mb, "OnDisable", null);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void ProcessDestroys()
		{
			foreach (var p in destroyQueue.ToArray())
			{
				if (p.Value > Time.time) continue;
				destroyQueue.Remove(p);
				if (!p.Key.destroyed) DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool wasActive = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null)
					{
						b.StopAllCoroutines();
						if (wasActive && b.enabled && b.awoken) CallMessage(b, "OnDisable", null);
						if (b.awoken) CallMessage(b, "OnDestroy", null);
					}
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				sceneObjects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// Destroying a Transform here destroys its whole object; Unity refuses and logs an
				// error instead.
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					b.StopAllCoroutines();
					if (b.isActiveAndEnabled && b.awoken) CallMessage(b, "OnDisable", null);
					if (b.awoken) CallMessage(b, "OnDestroy", null);
				}
				comp.destroyed = true;
				if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		/// <summary>Destroys the scene's objects, except those kept by DontDestroyOnLoad.</summary>
		public static void UnloadScene()
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
		}

		// ---- instantiate ----

		internal static Object Clone(Object original, Transform parent)
		{
			GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (sourceGo == null) return original.ShallowCopy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new ReferenceComparer());
			GameObject copy = CopyHierarchy(sourceGo, map);
			foreach (Object o in map.Values) Remap(o, map);
			copy.name = sourceGo.name + "(Clone)";
			Register(copy);
			if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
			if (copy.activeInHierarchy) ActivateTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Activate(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivateTree(child.gameObject);
		}

		static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.activeSelfFlag = src.activeSelfFlag;
			go.layer = src.layer;
			go.tag = src.tag;
			go.components.Clear();
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component cc = (Component)c.ShallowCopy();
				cc.gameObject = go;
				if (cc is Transform) { ((Transform)cc).children = new List<Transform>(); ((Transform)cc).parentT = null; }
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) mb.ResetRuntimeState();
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = CopyHierarchy(child.gameObject, map);
				cg.transform.parentT = go.transform;
				go.transform.children.Add(cg.transform);
				sceneObjects.Add(cg);
			}
			go.isAsset = false;
			return go;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			if (o is GameObject) return;
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v == null || f.IsInitOnly) continue;
					if (v is Object)
					{
						Object mapped;
						if (map.TryGetValue((Object)v, out mapped)) f.SetValue(o, mapped);
					}
					else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							Object e = a.GetValue(i) as Object, m;
							if (e != null && map.TryGetValue(e, out m)) a.SetValue(m, i);
						}
						f.SetValue(o, a);
					}
					else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v)
						{
							Object m;
							l.Add(e is Object && map.TryGetValue((Object)e, out m) ? m : e);
						}
						f.SetValue(o, l);
					}
				}
			}
		}

		class ReferenceComparer : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		/// <summary>A prefab asset with nothing in it: what Resources gives for missing art.</summary>
		internal static GameObject NewAsset(string name) { return new GameObject(name, true); }
	}
}
