// Stand-in for the Unity player loop (engine stand-in: the Engine driver used by the player and tests; runs the lifecycle, coroutines, Invoke timers, deferred Destroy, scenes and prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameStep = 1f / 30f;
		public static event Action Tick;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int assetDepth;
		internal static string ActiveScene = "";

		class InvokeEntry { public MonoBehaviour Owner; public string Method; public double Due; public float Repeat; public bool Gone; }

		// ---- driver API ----
		public static void Frame()
		{
			Time.frameCount++;
			// The clocks move by the fixed FrameStep each frame, so deltaTime never reflects how
			// long a frame really took, unlike Unity.
			Time.unscaledDeltaTime = FrameStep;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.unscaledTimeD += FrameStep;
			Time.timeD += Time.deltaTime;
			Input.BeginFrame();
			behaviours.RemoveAll(b => b.destroyed);

			foreach (AsyncOperation op in loads.ToArray())
			{
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadScene(op.SceneName);
				op.Complete();
			}

			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
			{
				if (mb.started || !mb.onEnabled || mb.destroyed || !mb.gameObjectValue.IsLive) continue;
				mb.started = true;
				Call(mb, "Start");
			}
			Physics2D.CheckTriggers();
			foreach (MonoBehaviour mb in all)
				if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "Update");

			RunInvokes();
			RunCoroutines(false);
			if (Tick != null)
				foreach (Action a in Tick.GetInvocationList())
				{
					try { a(); }
					catch (Exception e) { Debug.LogException(e); }
				}
			foreach (MonoBehaviour mb in all)
				if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "LateUpdate");
			// End-of-frame waits resume right after LateUpdate; nothing is rendered here, whereas
			// Unity resumes them after the frame has been rendered.
			RunCoroutines(true);
			RunDestroys();
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; prefabCache.Remove(path); }

		public static GameObject BuildAsset(Func<GameObject> build)
		{
			assetDepth++;
			GameObject root;
			try { root = build(); }
			finally { assetDepth--; }
			return root;
		}

		public static IEnumerable<GameObject> SceneRoots => roots.ToArray();

		public static void PressKey(KeyCode key) => Input.Press(key);
		public static void TouchAt(Vector3 screenPosition) => Input.Touch(screenPosition);

		// The player leaves the game: every active behaviour hears OnApplicationFocus(false),
		// OnApplicationPause(true) and OnApplicationQuit, as when a phone's player quits the app.
		public static void Quit()
		{
			// Unlike a real quit in Unity, nothing here is disabled or destroyed, so OnDisable and
			// OnDestroy are not sent and the scene stays in place.
			foreach (string message in new[] { "OnApplicationFocus", "OnApplicationPause", "OnApplicationQuit" })
			{
				foreach (GameObject root in roots.ToArray())
				{
					foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>())
					{
						if (mb != null && mb.isActiveAndEnabled) CallByName(mb, message, message == "OnApplicationPause", out bool found);
					}
				}
			}
		}

		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DestroyNow(root);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			loads.Clear();
			prefabCache.Clear();
			Resources.ClearCache();
			ActiveScene = "";
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Load();
		}

		// ---- scenes, prefabs ----
		internal static bool AssetMode => assetDepth > 0;

		internal static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject root in roots.ToArray()) if (!root.keepOnLoad) DestroyNow(root);
			ActiveScene = name;
			build();
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			// Progress starts at 0.9 and jumps to 1 once the scene is built in a single frame; in
			// Unity it rises while loading goes on.
			var op = new AsyncOperation { SceneName = name, progress = 0.9f };
			loads.Add(op);
			return op;
		}

		internal static bool HasPrefab(string path) => prefabs.ContainsKey(path);
		internal static GameObject Prefab(string path)
		{
			if (prefabCache.TryGetValue(path, out GameObject go) && go != null) return go;
			if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
			go = BuildAsset(build);
			prefabCache[path] = go;
			return go;
		}

		// ---- scene bookkeeping ----
		internal static void AddRoot(GameObject go) { if (!go.isAsset && !go.destroyed && !roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
		internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }

		internal static bool IsEngineBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
			|| t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);

		// Scene objects active in the hierarchy (GameObjects, or components of that type), in hierarchy order.
		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			var found = new List<Object>();
			foreach (GameObject root in roots.ToArray()) Collect(root, type, includeInactive, found);
			return found;
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Object> found)
		{
			if (go.destroyed || (!includeInactive && !go.activeSelf)) return;
			if (type.IsInstanceOfType(go)) found.Add(go);
			else foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, type, includeInactive, found);
		}

		// ---- lifecycle ----
		internal static void Refresh(GameObject go)
		{
			if (go.isAsset || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			GameObject go = mb.gameObjectValue;
			if (mb.destroyed || go == null || go.isAsset) return;
			if (!mb.awoken && go.IsLive) { mb.awoken = true; Call(mb, "Awake"); }
			bool want = !mb.destroyed && go.IsLive && mb.enabledValue;
			if (want && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable"); }
			else if (!want && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
			if (!go.IsLive) StopCoroutines(mb, c => true);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
		}

		static void RunDestroys()
		{
			foreach (var e in destroyQueue.ToArray())
			{
				if (e.Value > Time.timeD + 1e-5) continue;
				destroyQueue.Remove(e);
				DestroyNow(e.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				DestroyCallbacks(go);
				Transform t = go.transform;
				if (t.parentValue != null) t.parentValue.children.Remove(t);
				else roots.Remove(go);
				MarkDestroyed(go);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) DestroyCallbacks(mb);
				c.gameObjectValue?.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyCallbacks(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) DestroyCallbacks(mb);
			foreach (Transform t in go.transform.children.ToArray()) DestroyCallbacks(t.gameObject);
		}

		static void DestroyCallbacks(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
			if (mb.awoken) Call(mb, "OnDestroy");
			mb.destroyed = true;
			StopCoroutines(mb, c => true);
			CancelInvoke(mb, null);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		// ---- calls by name ----
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argCount) { m = mi; break; }
				}
			}
			methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return;
			object r = Invoke(m, mb, null);
			if (r is IEnumerator routine && mb.gameObjectValue.IsLive) StartCoroutine(mb, routine);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		// Calls a method of that name with 0 or 1 argument; found says whether one exists.
		internal static object CallByName(MonoBehaviour mb, string name, object arg, out bool found)
		{
			Type type = mb.GetType();
			MethodInfo m1 = FindMethod(type, name, 1);
			if (m1 != null && arg != null && m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) { found = true; return Invoke(m1, mb, new[] { arg }); }
			MethodInfo m0 = FindMethod(type, name, 0);
			if (m0 != null) { found = true; return Invoke(m0, mb, null); }
			if (m1 != null)
			{
				Type pt = m1.GetParameters()[0].ParameterType;
				found = true;
				return Invoke(m1, mb, new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) });
			}
			found = false;
			return null;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					CallByName(mb, name, arg, out bool found);
					any |= found;
				}
			}
			return any;
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			if (FindMethod(mb.GetType(), method, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { Owner = mb, Method = method, Due = Time.timeD + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (InvokeEntry e in invokes) if (e.Owner == (object)mb && (method == null || e.Method == method)) e.Gone = true;
			invokes.RemoveAll(e => e.Gone);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.Gone || e.Due > Time.timeD + 1e-5) continue;
				if (e.Owner.destroyed) { e.Gone = true; continue; }
				if (e.Repeat > 0) e.Due += e.Repeat; else if (e.Repeat == 0) e.Due = Time.timeD + FrameStep * 0.5; else e.Gone = true;
				Call(e.Owner, e.Method);
			}
			invokes.RemoveAll(e => e.Gone);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (c.Owner == (object)owner && which(c)) c.Done = true;
			coroutines.RemoveAll(c => c.Done);
		}

		static void Step(Coroutine co)
		{
			while (!co.Done)
			{
				IEnumerator top = co.Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.Done = true; break; }
				if (co.Done) break;
				if (!moved)
				{
					co.Stack.Pop();
					if (co.Stack.Count == 0) co.Done = true;
					continue;
				}
				object y = top.Current;
				co.WaitFrame = Time.frameCount;
				co.WaitOn = y;
				if (y is WaitForSeconds ws) { co.WaitKind = Coroutine.Wait.Seconds; co.WaitUntilTime = Time.timeD + ws.Seconds; }
				else if (y is WaitForEndOfFrame) co.WaitKind = Coroutine.Wait.EndOfFrame;
				else if (y is CustomYieldInstruction) co.WaitKind = Coroutine.Wait.Custom;
				else if (y is Coroutine) co.WaitKind = Coroutine.Wait.Child;
				else if (y is AsyncOperation) co.WaitKind = Coroutine.Wait.Async;
				else if (y is IEnumerator nested) { co.Stack.Push(nested); continue; }
				else co.WaitKind = Coroutine.Wait.Frame;
				return;
			}
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.WaitKind)
			{
				case Coroutine.Wait.Seconds: return Time.frameCount > co.WaitFrame && Time.timeD + 1e-5 >= co.WaitUntilTime;
				case Coroutine.Wait.Custom: return Time.frameCount > co.WaitFrame && !((CustomYieldInstruction)co.WaitOn).keepWaiting;
				case Coroutine.Wait.Child: return ((Coroutine)co.WaitOn).Done;
				case Coroutine.Wait.Async: return ((AsyncOperation)co.WaitOn).isDone;
				default: return Time.frameCount > co.WaitFrame;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.Done || (co.WaitKind == Coroutine.Wait.EndOfFrame) != endOfFrame) continue;
				if (co.Owner.destroyed || !co.Owner.gameObjectValue.IsLive) { co.Done = true; continue; }
				if (endOfFrame || Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.Done);
		}
	}
}
