// The host driver (not a Unity API): plays the engine's part — steps frames on a simulated clock, delivers keys and taps, loads registered scenes and prefabs, clears the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool Verbose, QuitRequested;
		public static string SavePath;
		public static IEnumerable<GameObject> Objects => objects.FindAll(g => !g.IsPrefab);

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object o, double at)> doomed = new List<(Object, double)>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double clock, real;
		static bool inStep;
		internal static string pendingScene;
		static AsyncOperation pendingOp;

		public static void Reset() {
			foreach (GameObject g in objects.ToArray())
				if (!g.IsPrefab) {
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
			behaviours.RemoveAll(b => b.destroyed);
			routines.Clear();
			doomed.Clear();
			pendingScene = null;
			pendingOp = null;
			clock = real = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			PlayerPrefs.data.Clear();
			Input.next.Clear();
			Input.now.Clear();
			Application.loadedLevelName = "";
			Seed(0);
			SetScreen(800, 480);
			Log.Clear();
			OpenedUrls.Clear();
			QuitRequested = false;
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterPrefab(string resourcePath, GameObject prefab) {
			prefab.transform.Attach(null);
			prefab.prefab = true;
			prefabs[resourcePath] = prefab;
		}
		public static void Seed(int seed) => Random.rng = new System.Random(seed);
		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}
		public static void PressKey(KeyCode key) => Input.next.Add(key);
		public static void Click(GameObject go) => go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		public static void Press(GameObject go, bool down) => go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
		public static void LoadPrefs() {
			if (SavePath != null && System.IO.File.Exists(SavePath)) PlayerPrefs.Load(SavePath);
		}

		/// <summary>
		/// Run counts 30 frames a second, unlike Unity's varying frame time: Run(1) steps ceil(30 -
		/// 0.001) = 30 frames, and Run(0.05) steps ceil(1.499) = 2.
		/// </summary>
		public static void Run(float seconds) => Step((int)Math.Ceiling(seconds * 30 - 1e-3));
		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) Frame();
		}

		// One frame: Start, Update, coroutines, LateUpdate, destroys, scene loads.
		static void Frame() {
			inStep = true;
			Time.frameCount++;
			real += 1 / 30.0;
			clock += Time.deltaTime;
			(Input.now, Input.next) = (Input.next, Input.now);
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour b in live)
				if (Ready(b) && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in live) if (Ready(b) && b.started) Call(b, "Update");
			Resume();
			foreach (MonoBehaviour b in live) if (Ready(b) && b.started) Call(b, "LateUpdate");
			foreach (var d in doomed.ToArray())
				if (d.at <= clock + 1e-6) {
					doomed.Remove(d);
					Kill(d.o);
				}
			if (pendingScene != null) {
				AsyncOperation op = pendingOp;
				// An async load climbs to 0.9 over three frames and holds there until activation is allowed.
				if (op != null) op.progress = Math.Min(0.9f, op.progress + 0.3f);
				if (op == null || op.progress >= 0.9f && op.allowSceneActivation) {
					string name = pendingScene;
					pendingScene = null;
					pendingOp = null;
					Load(name);
					if (op != null) op.progress = 1;
				}
			}
			Input.now.Clear();
			inStep = false;
		}

		static bool Ready(MonoBehaviour b) => !b.destroyed && b.on && b.born < Time.frameCount && b.go.activeInHierarchy && !b.go.IsPrefab;

		static void Resume() {
			foreach (Coroutine c in routines.ToArray()) if (c.Due()) c.Advance();
			routines.RemoveAll(c => c.done);
		}

		internal static bool Queue(string name, AsyncOperation op) {
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			if (op == null && !inStep) Load(name);
			else {
				pendingScene = name;
				pendingOp = op;
			}
			return true;
		}

		static void Load(string name) {
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent is null && !g.prefab && !g.keep) Kill(g);
			Application.loadedLevelName = name;
			scenes[name]();
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && !g.prefab && g.activeInHierarchy) g.SendMessage("OnLevelWasLoaded", SendMessageOptions.DontRequireReceiver);
		}

		internal static void Activate(GameObject go, bool on) {
			if (go.activeInHierarchy != on) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) {
					if (on) mb.Wake();
					else {
						if (mb.awoken && mb.on) Call(mb, "OnDisable");
						Stop(r => r.owner == mb);
					}
				}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.self) Activate(t.gameObject, on);
		}

		internal static void Kill(Object o) {
			if (!o) return;
			if (o is GameObject g) {
				KillTree(g, g.activeInHierarchy);
				g.transform.Attach(null);
			} else if (o is Component c) {
				// Destroying a Transform is silently ignored here, where Unity logs an error and
				// keeps the component.
				if (c is Transform) return;
				KillComponent(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			} else o.destroyed = true;
		}
		static void KillTree(GameObject g, bool active) {
			foreach (Component c in g.components.ToArray()) KillComponent(c, active);
			foreach (Transform t in g.transform.children.ToArray()) KillTree(t.gameObject, active && t.gameObject.self);
			g.destroyed = true;
			objects.Remove(g);
		}
		static void KillComponent(Component c, bool active) {
			if (c.destroyed) return;
			if (c is MonoBehaviour mb) {
				if (active && mb.on && mb.awoken) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
				Stop(r => r.owner == mb);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			routines.Add(c);
			c.Advance();
			return c;
		}
		// A coroutine waiting on one that just ended resumes at once.
		internal static void Finished(Coroutine done) {
			foreach (Coroutine c in routines.ToArray()) if (c.wait == done && !c.done) c.Advance();
		}
		internal static void Stop(Predicate<Coroutine> which) {
			foreach (Coroutine c in routines) if (which(c)) c.done = true;
		}

		// A method by name declared on the behaviour's own classes (any access) taking no parameter or one that fits the value.
		internal static MethodInfo Find(Type type, string name, object value) {
			if (value == null && methods.TryGetValue((type, name), out MethodInfo hit)) return hit;
			MethodInfo found = null;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					ParameterInfo[] ps = m.GetParameters();
					// With no value, a one-parameter method still matches and is called with null
					// (the default for a value type), where Unity reports that the function
					// requires a parameter.
					if (m.Name == name && (ps.Length == 0 || ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))) {
						found = m;
						if (ps.Length == (value == null ? 0 : 1)) break;
					}
				}
			if (value == null) methods[(type, name)] = found;
			return found;
		}
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value) {
			try {
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Fail(e.InnerException);
				return null;
			}
		}
		// Unity starts an IEnumerator method called by the engine (Start, messages) as a coroutine.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object value) {
			if (Invoke(mb, m, value) is IEnumerator e) Start(mb, e);
		}
		internal static void Call(MonoBehaviour mb, string name) {
			if (Find(mb.GetType(), name, null) is MethodInfo m) Call(mb, m, null);
		}

		internal static void Fail(Exception e) => Write(e.ToString());
		internal static void Write(object message) {
			string s = message?.ToString() ?? "Null";
			Log.Add(s);
			if (Verbose) Console.WriteLine(s);
		}
	}
}
