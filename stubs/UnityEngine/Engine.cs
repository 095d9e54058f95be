// Stand-in for the Unity engine (UnityEngine): the engine's state and its frame loop (Awake, Start, updates, coroutines, invokes, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// Stands in for Unity's player loop. Static lists hold the scene, the prefabs, the coroutines, the
/// invokes and the delayed destroys. Frame moves the game on by one frame: Start, then FixedUpdate,
/// Update, coroutines, invokes and LateUpdate, and then the due destroys and scene loads at the end
/// of the frame. Unlike Unity, which measures real elapsed time, each frame here lasts a fixed
/// frameTime of 0.02 seconds times timeScale, set by Reset. FixedUpdate also runs exactly once per
/// frame while timeScale is above 0, whereas Unity runs it as many times as the fixed step fits
/// into the elapsed time, which can be none or several.
/// </summary>
internal static class EngineCore {
	// Scene objects (updated and found) and assets (prefabs: never updated or found), in creation order.
	internal static readonly List<GameObject> scene = new List<GameObject>(), assets = new List<GameObject>();
	internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
	internal static readonly List<string> log = new List<string>();
	internal static int assetMode, deferAwake, loading, frame;
	internal static bool inFrame, inFixed, quitRequested;
	internal static string pendingLevel, loadedLevel, resourcesFolder, streamingFolder, persistentFolder;
	internal static float time, deltaTime, fixedDeltaTime, timeScale, frameTime;
	internal static RuntimePlatform platform;
	internal static int screenWidth, screenHeight, sleepTimeout, targetFrameRate;
	internal static int processorCount, graphicsMemorySize;

	class Routine {
		public MonoBehaviour owner;
		public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		public object wait;
		public int frame;
		public readonly Coroutine handle = new Coroutine();
	}

	class Invocation {
		public MonoBehaviour owner;
		public string method;
		public float time, rate;
		public bool repeat;
	}

	class Delayed {
		public Object obj;
		public float time;
	}

	static readonly List<Routine> routines = new List<Routine>();
	static readonly List<Invocation> invokes = new List<Invocation>();
	static readonly List<Delayed> destroys = new List<Delayed>();
	static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
	static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

	static EngineCore() { Reset(); }

	internal static void Reset() {
		foreach (GameObject go in scene) DestroyTree(go);
		foreach (GameObject go in assets) DestroyTree(go);
		foreach (Object o in resources.Values) o.destroyed = true;
		scene.Clear(); assets.Clear(); scenes.Clear(); prefabs.Clear(); resources.Clear(); log.Clear();
		routines.Clear(); invokes.Clear(); destroys.Clear(); asyncLoads.Clear();
		assetMode = deferAwake = loading = frame = 0;
		inFrame = inFixed = quitRequested = false;
		pendingLevel = null;
		loadedLevel = "";
		time = 0;
		frameTime = 0.02f;
		deltaTime = frameTime;
		fixedDeltaTime = 0.02f;
		timeScale = 1;
		platform = RuntimePlatform.LinuxPlayer;
		// The screen stays a fixed 1280 by 720 here whatever runs the code, unlike Unity, which
		// reports the real screen size.
		screenWidth = 1280;
		screenHeight = 720;
		sleepTimeout = SleepTimeout.SystemSetting;
		targetFrameRate = -1;
		processorCount = Environment.ProcessorCount;
		graphicsMemorySize = 512;
		Input.Clear();
		QualitySettings.Reset();
		RenderSettings.Reset();
		AudioListener.Reset();
		SetFolders("src/Resources", "src/StreamingAssets", Path.Combine(Path.GetTempPath(), "unity-stand-in-persistent"));
	}

	internal static void SetFolders(string resourcesPath, string streamingAssetsPath, string persistentDataPath) {
		resourcesFolder = Path.GetFullPath(resourcesPath);
		streamingFolder = Path.GetFullPath(streamingAssetsPath);
		persistentFolder = Path.GetFullPath(persistentDataPath);
		Directory.CreateDirectory(persistentFolder);
		PlayerPrefs.Load();
	}

	internal static void Write(string line) {
		Console.WriteLine(line);
		log.Add(line);
	}

	internal static void Register(GameObject go) { (go.isAsset ? assets : scene).Add(go); }

	// ---- finding and calling

	internal static List<Object> FindAll(Type type, bool firstOnly) {
		List<Object> found = new List<Object>();
		bool objects = type.IsAssignableFrom(typeof(GameObject));
		foreach (GameObject go in scene) {
			if (go.destroyed) continue;
			if (objects && go.activeInHierarchy) found.Add(go);
			foreach (Component c in go.components)
				if (type.IsInstanceOfType(c) && go.activeInHierarchy) found.Add(c);
			if (firstOnly && found.Count > 0) break;
		}
		return found;
	}

	// A parameterless instance method of the type or its bases, public or private.
	internal static MethodInfo Method(Type type, string name) {
		MethodInfo m;
		if (methods.TryGetValue((type, name), out m)) return m;
		for (Type t = type; t != null && m == null; t = t.BaseType)
			m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		methods[(type, name)] = m;
		return m;
	}

	// A script's exception is logged and the frame goes on, as in Unity.
	internal static object Call(object target, MethodInfo m, object[] args) {
		try {
			return m.Invoke(target, args);
		} catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException);
			return null;
		}
	}

	// An inactive object receives nothing.
	internal static void SendMessage(GameObject go, string name, object value) {
		bool received = false;
		foreach (Component c in go.components.ToArray()) {
			if (c.destroyed || !go.activeInHierarchy) continue;
			MethodInfo m = MessageMethod(c.GetType(), name, value);
			if (m == null) continue;
			received = true;
			Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
		}
		if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
	}

	// Prefers a method taking the value; one without parameters takes any message.
	static MethodInfo MessageMethod(Type type, string name, object value) {
		MethodInfo none = null;
		for (Type t = type; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (m.Name != name) continue;
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
				if (p.Length == 0 && none == null) none = m;
			}
		return none;
	}

	// ---- awake and the frame

	// Awake, once, for the components of the active objects under root (after a builder or Instantiate has made them all).
	internal static void AwakeTree(GameObject root) {
		if (deferAwake > 0 || root.isAsset || root.destroyed || !root.activeInHierarchy) return;
		List<Component> list = new List<Component>();
		CollectSleeping(root, list);
		foreach (Component c in list) {
			if (c.awoken || c.destroyed || !c.gameObject.activeInHierarchy) continue;
			c.awoken = true;
			MethodInfo m = Method(c.GetType(), "Awake");
			if (m != null) Call(c, m, null);
		}
	}

	static void CollectSleeping(GameObject go, List<Component> list) {
		if (!go.active) return;
		foreach (Component c in go.components)
			if (!c.awoken) list.Add(c);
		foreach (Transform child in go.transform.children) CollectSleeping(child.gameObject, list);
	}

	static void AwakeAll() {
		foreach (GameObject go in scene.ToArray())
			if (go.transform.parent == null) AwakeTree(go);
	}

	static bool Runs(Component c) {
		return !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled) && c.gameObject.activeInHierarchy;
	}

	internal static void Frame() {
		inFrame = true;
		frame++;
		deltaTime = frameTime * timeScale;
		time += deltaTime;
		Input.NextFrame();
		RunStarts();
		if (timeScale > 0) {
			inFixed = true;
			Each("FixedUpdate");
			inFixed = false;
		}
		Each("Update");
		StepCoroutines();
		if (timeScale > 0) StepInvokes();
		Each("LateUpdate");
		inFrame = false;
		EndOfFrame();
	}

	// Start runs before a component's first update; a Start that starts more objects is followed through.
	static void RunStarts() {
		for (bool any = true; any;) {
			any = false;
			foreach (GameObject go in scene.ToArray())
				for (int i = 0, n = go.components.Count; i < n; i++) {
					Component c = go.components[i];
					if (c.started || !c.awoken || !Runs(c)) continue;
					c.started = any = true;
					MethodInfo m = Method(c.GetType(), "Start");
					if (m == null) continue;
					IEnumerator routine = Call(c, m, null) as IEnumerator;
					if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
				}
		}
	}

	static readonly string[] frameMethods = { "FixedUpdate", "Update", "LateUpdate" };

	// Each component keeps its type's frame methods, looked up once, so the many objects that have none (the city's
	// tiles) cost little.
	static void Each(string method) {
		int k = Array.IndexOf(frameMethods, method);
		foreach (GameObject go in scene.ToArray())
			for (int i = 0, n = go.components.Count; i < n; i++) {
				Component c = go.components[i];
				if (c.frameCalls == null) c.frameCalls = Array.ConvertAll(frameMethods, name => Method(c.GetType(), name));
				if (c.frameCalls[k] != null && c.started && Runs(c)) Call(c, c.frameCalls[k], null);
			}
	}

	static void EndOfFrame() {
		foreach (Delayed d in destroys.ToArray())
			if (d.time <= time) {
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
		scene.RemoveAll(g => g.destroyed);
		assets.RemoveAll(g => g.destroyed);
		LoadPending();
		foreach (AsyncOperation op in asyncLoads.ToArray()) {
			// This progress grows by a fixed step at each end of frame, whatever the scene holds,
			// unlike Unity, where the progress follows the actual loading work.
			if (op.progress < 0.9f) {
				op.progress = Math.Min(0.9f, op.progress + 0.3f);
				continue;
			}
			asyncLoads.Remove(op);
			LoadNow(op.level);
			op.progress = 1;
			op.isDone = true;
		}
		LoadPending();
	}

	// ---- destroying

	internal static void ScheduleDestroy(Object obj, float delay) {
		destroys.Add(new Delayed { obj = obj, time = time + delay });
	}

	static void DestroyNow(Object obj) {
		if (obj.destroyed) return;
		GameObject go = obj as GameObject;
		Component c = obj as Component;
		if (go != null) {
			DestroyTree(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		} else if (c != null) {
			// Destroying a Transform is ignored silently in this stub; Unity also keeps the
			// Transform but logs an error telling the caller to destroy the GameObject instead.
			if (c is Transform) return;
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		} else {
			obj.destroyed = true;
		}
	}

	static void DestroyTree(GameObject go) {
		go.destroyed = true;
		foreach (Component c in go.components) c.destroyed = true;
		foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
	}

	// ---- scenes

	internal static void LoadLevel(string name) {
		if (inFrame || loading > 0) pendingLevel = name;
		else {
			LoadNow(name);
			LoadPending();
		}
	}

	static void LoadPending() {
		while (pendingLevel != null) {
			string name = pendingLevel;
			pendingLevel = null;
			LoadNow(name);
		}
	}

	// Every scene object not kept by DontDestroyOnLoad goes; the builder makes the new scene, then it wakes.
	static void LoadNow(string name) {
		foreach (GameObject go in scene.ToArray())
			if (!go.destroyed && !Kept(go)) DestroyTree(go);
		scene.RemoveAll(g => g.destroyed);
		loadedLevel = name;
		loading++;
		deferAwake++;
		try {
			scenes[name]();
		} finally {
			deferAwake--;
		}
		try {
			AwakeAll();
		} finally {
			loading--;
		}
	}

	static bool Kept(GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.gameObject.keepOnLoad) return true;
		return false;
	}

	internal static AsyncOperation LoadLevelAsync(string name) {
		AsyncOperation op = new AsyncOperation { level = name };
		asyncLoads.Add(op);
		return op;
	}

	// Builds in asset mode: the objects made are prefabs, not scene objects.
	internal static GameObject BuildAsset(Func<GameObject> build) {
		assetMode++;
		try {
			return build();
		} finally {
			assetMode--;
		}
	}

	internal static void MakeAsset(GameObject go) {
		if (go.transform.parent != null) go.transform.SetParentRaw(null);
		MarkAsset(go);
		scene.RemoveAll(g => g.isAsset);
	}

	static void MarkAsset(GameObject go) {
		if (!go.isAsset) assets.Add(go);
		go.isAsset = true;
		foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
	}

	// ---- invokes

	internal static void AddInvoke(MonoBehaviour owner, string method, float delay, bool repeat, float rate) {
		invokes.Add(new Invocation { owner = owner, method = method, time = time + delay, repeat = repeat, rate = rate });
	}

	internal static void CancelInvoke(MonoBehaviour owner, string method) {
		invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method == method);
	}

	static void StepInvokes() {
		foreach (Invocation i in invokes.ToArray()) {
			if (!invokes.Contains(i)) continue;
			if (i.owner.destroyed) {
				invokes.Remove(i);
				continue;
			}
			if (time < i.time) continue;
			if (i.repeat) i.time += i.rate;
			else invokes.Remove(i);
			MethodInfo m = Method(i.owner.GetType(), i.method);
			if (m != null) Call(i.owner, m, null);
			else {
				invokes.Remove(i);
				Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}
	}

	// ---- coroutines

	internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
		if (!owner.gameObject.activeInHierarchy) {
			Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
			return null;
		}
		Routine r = new Routine { owner = owner };
		r.stack.Push(routine);
		routines.Add(r);
		Advance(r);
		return r.handle;
	}

	// Runs the routine to its next yield: a nested IEnumerator runs inside it; an AsyncOperation or
	// Coroutine is waited for; anything else (null, a WWW) resumes it the next frame.
	static void Advance(Routine r) {
		r.frame = frame;
		r.wait = null;
		while (r.stack.Count > 0) {
			IEnumerator top = r.stack.Peek();
			bool more;
			try {
				more = top.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				break;
			}
			if (!more) {
				r.stack.Pop();
				continue;
			}
			object y = top.Current;
			if (y is IEnumerator) {
				r.stack.Push((IEnumerator)y);
				continue;
			}
			if (y is AsyncOperation || y is Coroutine) r.wait = y;
			return;
		}
		r.handle.done = true;
		routines.Remove(r);
	}

	static void StepCoroutines() {
		foreach (Routine r in routines.ToArray()) {
			if (!routines.Contains(r) || r.frame >= frame) continue;
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) {
				routines.Remove(r);
				continue;
			}
			AsyncOperation op = r.wait as AsyncOperation;
			Coroutine co = r.wait as Coroutine;
			if ((op != null && !op.isDone) || (co != null && !co.done)) continue;
			Advance(r);
		}
	}

	internal static void StopInactiveCoroutines() {
		routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
	}
}

}
