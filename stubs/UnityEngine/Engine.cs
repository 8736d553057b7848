// Stand-in for the Unity player loop (not a Unity API): keeps the live objects, runs the life cycle
// messages by name, coroutines, Invoke timers, physics and scene loads frame by frame. The start
// (host/) and the tests drive it through RunFrame and SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Tuple<MonoBehaviour, string, float>> _invokes = new List<Tuple<MonoBehaviour, string, float>>();
		private static readonly HashSet<Object> _toDestroy = new HashSet<Object>();
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		private static string _pendingLevel;
		private static float _fixedTime;

		/// <summary>Builds the named scene; set by the start (host/) or a test.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Raised at the end of each frame (the Parse stand-in answers its requests there).</summary>
		public static event Action FrameEnded;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Frames run so far.</summary>
		public static int FrameCount { get; private set; }

		#region Objects

		internal static void Register(GameObject go) { Objects.Add(go); }

		internal static IEnumerable<Object> Find(Type type)
		{
			foreach (var go in Objects.ToList())
			{
				if (go._asset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { yield return go; continue; }
				foreach (var c in go._components.ToList())
					if (type.IsInstanceOfType(c) && !c._destroyed) yield return c;
			}
		}

		/// <summary>Takes a GameObject tree out of the scene, as a prefab asset: no messages, not found, only copied.</summary>
		public static void MakeAsset(GameObject go)
		{
			foreach (var t in go.transform.SelfAndDescendants()) { t.gameObject._asset = true; Objects.Remove(t.gameObject); }
		}

		internal static void Activate(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || c._destroyed) return;
			if (!mb._awoken) { mb._awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !c._destroyed) Call(mb, "OnEnable");
		}

		internal static void SetActiveTree(GameObject root, bool active)
		{
			if (root._asset || (root.transform.parent != null && !root.transform.parent.gameObject.activeInHierarchy)) return;
			foreach (var t in root.transform.SelfAndDescendants().ToList())
			{
				if (!t.gameObject._activeSelf && t.gameObject != root) continue;
				foreach (var c in t.gameObject._components.ToList())
				{
					if (active) Activate(c);
					else if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call(c, "OnDisable");
				}
			}
			if (!active) _coroutines.RemoveAll(co => co.Owner.gameObject.transform.root == root.transform.root && !co.Owner.gameObject.activeInHierarchy);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null) _toDestroy.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var t in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (var c in t.gameObject._components.ToList()) DestroyComponent(c);
					t.gameObject._destroyed = true;
					Objects.Remove(t.gameObject);
				}
				go.transform.SetParent(null, false);
			}
			else DestroyComponent((Component)obj);
		}

		private static void DestroyComponent(Component c)
		{
			if (c._destroyed) return;
			var mb = c as MonoBehaviour;
			if (mb != null && mb._awoken && c.gameObject.activeInHierarchy)
			{
				if (mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c._destroyed = true;
			c.gameObject._components.Remove(c);
			_coroutines.RemoveAll(co => co.Owner == c);
			_invokes.RemoveAll(i => i.Item1 == c);
		}

		private static void FlushDestroyed()
		{
			while (_toDestroy.Count > 0)
			{
				var list = _toDestroy.ToList();
				_toDestroy.Clear();
				foreach (var o in list) DestroyNow(o);
			}
		}

		internal static Object Clone(Object original)
		{
			var goOrig = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(goOrig.transform, null, map);
			foreach (var pair in map.ToList())
			{
				var comp = pair.Value as Component;
				if (comp == null || comp is Transform) continue;
				for (var t = comp.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(comp) as Object;
						Object mapped;
						if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(comp, mapped);
					}
			}
			SetActiveTree(copy, true);
			return map[original];
		}

		private static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.gameObject.name) { tag = src.gameObject.tag, layer = src.gameObject.layer };
			go._activeSelf = src.gameObject._activeSelf;
			map[src.gameObject] = go;
			map[src] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.localPosition;
			go.transform.localRotation = src.localRotation;
			go.transform.localScale = src.localScale;
			foreach (var c in src.gameObject._components)
			{
				if (c is Transform) continue;
				var copy = (Component)c.ShallowCopy();
				var mb = copy as MonoBehaviour;
				if (mb != null) { mb._awoken = false; mb._started = false; }
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (var child in src._children) CloneTree(child, go.transform, map);
			return go;
		}

		#endregion

		#region Messages

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (_methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return _methods[key] = m;
		}

		/// <summary>Calls the message NAME on the component if its class has one, private ones included.</summary>
		public static void Call(Component c, string name, object arg = null)
		{
			var m = FindMethod(c.GetType(), name);
			if (m == null) return;
			var ps = m.GetParameters();
			try
			{
				var routine = m.Invoke(c, ps.Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)c, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>Sends a message to every behaviour of a GameObject.</summary>
		public static void Send(GameObject go, string name, object arg = null)
		{
			foreach (var c in go._components.OfType<MonoBehaviour>().ToList())
				if (!c._destroyed) Call(c, name, arg);
		}

		#endregion

		#region Coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { Owner = owner, MethodName = name };
			co.Stack.Push(routine);
			_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var co in _coroutines.Where(c => c.Owner == owner && (name == null || c.MethodName == name)).ToList())
			{
				co.Done = true;
				_coroutines.Remove(co);
			}
		}

		private static void Step(Coroutine co)
		{
			while (!co.Done && co.Stack.Count > 0)
			{
				var top = co.Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.Stack.Clear(); break; }
				if (co.Done) break;
				if (!more) { co.Stack.Pop(); continue; }
				var y = top.Current;
				var nested = y as IEnumerator;
				if (nested != null) { co.Stack.Push(nested); continue; }
				var wait = y as WaitForSeconds;
				co.Waiting = y;
				if (wait != null) co.ResumeAt = Time.time + wait.Seconds;
				return;
			}
			co.Done = true;
			_coroutines.Remove(co);
		}

		private static bool Ready(Coroutine co)
		{
			if (co.Waiting is WaitForSeconds) return Time.time >= co.ResumeAt;
			var other = co.Waiting as Coroutine;
			return other == null || other.Done;
		}

		internal static void Invoke(MonoBehaviour mb, string name, float time)
		{
			_invokes.Add(Tuple.Create(mb, name, Time.time + time));
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			_invokes.RemoveAll(i => i.Item1 == mb && (name == null || i.Item2 == name));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			return _invokes.Any(i => i.Item1 == mb && i.Item2 == name);
		}

		#endregion

		#region Frames

		private static bool _inFrame;

		private static List<MonoBehaviour> Live()
		{
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<MonoBehaviour>()).ToList();
		}

		private static void Each(string message, List<MonoBehaviour> list)
		{
			foreach (var mb in list)
				if (!mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb._started) Call(mb, message);
		}

		/// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines, Invoke, LateUpdate, then destroys and level loads.</summary>
		public static void RunFrame()
		{
			_inFrame = true;
			FrameCount++;
			Input.BeginFrame();
			Time.Advance();

			List<MonoBehaviour> pending;
			while ((pending = Live().Where(m => !m._started && m.enabled && m._awoken).ToList()).Count > 0)
				foreach (var mb in pending)
					if (!mb._destroyed && !mb._started) { mb._started = true; Call(mb, "Start"); }

			_fixedTime += Time.deltaTime;
			// No cap limits the steps per frame, unlike Unity's Time.maximumDeltaTime. At
			// timeScale 2 each frame adds 2/60 s, so the loop runs two FixedUpdate and physics
			// steps and leaves _fixedTime near 0.
			while (Time.fixedDeltaTime > 0 && _fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				_fixedTime -= Time.fixedDeltaTime;
				// Time.deltaTime read in FixedUpdate is still the frame's scaled step, not
				// fixedDeltaTime as in Unity. The two agree only at timeScale 1 with
				// fixedDeltaTime left at FrameTime.
				Each("FixedUpdate", Live());
				Physics2D.Step(Time.fixedDeltaTime);
			}

			Each("Update", Live());

			foreach (var co in _coroutines.ToList())
				if (!co.Done && co.Owner != null && co.Owner.gameObject.activeInHierarchy && Ready(co)) Step(co);
			_coroutines.RemoveAll(co => co.Owner == null);

			foreach (var inv in _invokes.Where(i => Time.time >= i.Item3).ToList())
			{
				_invokes.Remove(inv);
				if (inv.Item1 != null) Call(inv.Item1, inv.Item2);
			}

			Each("LateUpdate", Live());
			FlushDestroyed();
			_inFrame = false;
			if (FrameEnded != null) FrameEnded();

			if (_pendingLevel != null)
			{
				string level = _pendingLevel;
				_pendingLevel = null;
				foreach (var go in Objects.Where(g => g.transform.parent == null && !g._persistent).ToList()) DestroyNow(go);
				Application.loadedLevelName = level;
				// No OnLevelWasLoaded message is sent after the new scene is built, unlike Unity,
				// which sends it to the active objects once a level loads.
				if (SceneBuilder != null) SceneBuilder(level);
			}
		}

		public static void RunFrames(int n) { for (int i = 0; i < n && !QuitRequested; i++) RunFrame(); }

		public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds * 60f)); }

		internal static void LoadLevel(string name) { _pendingLevel = name; }

		/// <summary>Clears every object, timer and input, for a new run in the same process (tests).</summary>
		public static void Reset()
		{
			foreach (var go in Objects.ToList()) { go._destroyed = true; foreach (var c in go._components) c._destroyed = true; }
			Objects.Clear(); _coroutines.Clear(); _invokes.Clear(); _toDestroy.Clear();
			_pendingLevel = null; _fixedTime = 0; QuitRequested = false; FrameEnded = null;
			Time.timeScale = 1f;
			Input.ReleaseAll();
			PlayerPrefs.Reload();
		}

		#endregion
	}
}
