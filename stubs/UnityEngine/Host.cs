// Stand-in for the Unity engine, written from the game's calls: the player loop and the host side
// (build a scene, start play, step frames, feed input, read back what was drawn, heard, logged and asked for).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// One thing OnGUI drew: a text or a texture's name, where, and in which GUI.color.
	public struct Drawn {
		public string what;
		public Rect rect;
		public Color color;
		public override string ToString() { return what + " " + rect; }
	}

	public static class Host {
		public const float Step = 1 / 60f;
		public static bool Playing;
		internal static bool MakingAsset;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invoker> invokes = new List<Invoker>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();

		// Input for the coming frames: buttons and keys held by name ("Jump", "Fire1", "Escape"), axes,
		// the pointer, a click for the next frame, fingers on the screen, tilt.
		public static readonly HashSet<string> Held = new HashSet<string>();
		internal static HashSet<string> heldBefore = new HashSet<string>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static Vector3 MousePosition;
		internal static bool clicking;
		public static readonly List<Touch> Touches = new List<Touch>();
		public static Vector3 Acceleration;
		public static DeviceOrientation Orientation;

		// What came out: the last frame's GUI, the clips started, the log, the scene asked for.
		public static readonly List<Drawn> Drawn = new List<Drawn>();
		public static readonly List<string> Sounds = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static string LevelAsked;

		public static void NewScene() {
			objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
			Held.Clear(); heldBefore.Clear(); Axes.Clear(); Touches.Clear(); Drawn.Clear(); Sounds.Clear(); Log.Clear();
			clicking = false; MousePosition = Vector3.zero; Acceleration = Vector3.zero; Orientation = DeviceOrientation.Unknown;
			LevelAsked = null; Playing = false;
			Time.time = 0; Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = Step;
			Physics.Reset(); Physics.gravity = new Vector3(0, -9.81f, 0);
			AudioListener.volume = 1;
			GUI.color = GUI.backgroundColor = Color.white;
		}

		// A prefab: an object outside the scene, for Instantiate.
		public static GameObject Prefab(string name, params Type[] components) {
			MakingAsset = true;
			try {
				var g = new GameObject(name);
				foreach (var t in components) g.AddComponent(t);
				return g;
			} finally { MakingAsset = false; }
		}
		public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
		public static Texture2D Texture(string name) { return new Texture2D(1, 1) { name = name }; }

		public static void Click(float x, float y) { MousePosition = new Vector3(x, y, 0); clicking = true; }

		// Objects built before play are awakened together: every Awake, then Main, before any Start.
		public static void Play() {
			Playing = true;
			Wake(objects.ToList());
		}

		public static void Run(float seconds) {
			int n = (int)Math.Round(seconds / Step);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Frame() {
			if (!Playing) Play();
			Time.frameCount++;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			if (clicking) Held.Add("Fire1");
			Starts();
			// FixedUpdate and the physics step run exactly once a frame with the frame's
			// deltaTime; Unity runs them on a fixed timestep, zero or more times a frame.
			Each("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Starts();
			Pointer();
			Each("Update");
			foreach (var inv in invokes.ToList()) {
				while (invokes.Contains(inv) && inv.owner && Time.time >= inv.at) {
					if (inv.rate < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.rate, 1e-4f);
					Call(inv.owner, inv.method);
				}
			}
			foreach (var r in routines.ToList()) {
				if (!routines.Contains(r)) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (Time.frameCount > r.frame && Time.time >= r.at) Resume(r);
			}
			Each("LateUpdate");
			Drawn.Clear();
			GUI.depth = 0;
			// OnGUI runs once a frame here; Unity calls it once per GUI event, at least for layout
			// and repaint.
			Each("OnGUI");
			foreach (var d in doomed.ToList())
				if (d.Value <= Time.time) { doomed.Remove(d); Kill(d.Key); }
			if (clicking) { clicking = false; Held.Remove("Fire1"); }
			heldBefore = new HashSet<string>(Held);
			// A touch stays Stationary after its first frame and never moves or ends; in Unity the
			// phase follows the real finger.
			for (int i = 0; i < Touches.Count; i++) if (Touches[i].phase == TouchPhase.Began) { var t = Touches[i]; t.phase = TouchPhase.Stationary; Touches[i] = t; }
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static IEnumerable<MonoBehaviour> Running() {
			return Live().SelectMany(g => g.comps.OfType<MonoBehaviour>().ToList()).Where(b => b.awake).ToList();
		}
		static void Starts() {
			foreach (var b in Running()) if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
		}
		static void Each(string message) {
			foreach (var b in Running()) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		// The pointer: a click sends OnMouseDown to what lies under it, and OnMouseOver goes there every frame.
		static void Pointer() {
			var target = Under(MousePosition);
			if (target == null) return;
			if (clicking) Send(target, "OnMouseDown", null);
			Send(target, "OnMouseOver", null);
		}
		static GameObject Under(Vector3 screen) {
			var element = GUILayer.Hit(screen);
			if (element) return element.gameObject;
			var cam = Camera.main;
			if (!cam) return null;
			var p = cam.ScreenToWorldPoint(screen);
			var hit = Live().SelectMany(g => g.comps.OfType<Collider>()).FirstOrDefault(c => c.enabled && c.Contains(p));
			return hit ? hit.gameObject : null;
		}

		// Awake (then Main) for components of objects that are live and not awake yet; OnEnable for
		// enabled ones that were not running. Called whenever activity changes.
		internal static void Refresh(GameObject root) {
			if (Playing) Wake(new[] { root });
		}
		static void Wake(IEnumerable<GameObject> roots) {
			var woke = new List<MonoBehaviour>();
			foreach (var g in roots) Refresh(g, woke);
			foreach (var b in woke) if (b) Call(b, "Main");
		}
		static void Refresh(GameObject g, List<MonoBehaviour> woke) {
			if (g.destroyed) return;
			bool liveObject = g.activeInHierarchy;
			foreach (var b in g.comps.OfType<MonoBehaviour>().ToList()) {
				if (b.destroyed) continue;
				if (liveObject && !b.awake) { b.awake = true; woke.Add(b); Call(b, "Awake"); }
				bool run = liveObject && b.enabled && b.awake;
				if (run && !b.live) { b.live = true; Call(b, "OnEnable"); }
				else if (!run && b.live) { b.live = false; Call(b, "OnDisable"); }
				if (!liveObject) routines.RemoveAll(r => r.owner == b);
			}
			foreach (Transform c in g.transform) Refresh(c.gameObject, woke);
		}

		// Messages by name through reflection, any access level, inherited too. A method that returns
		// IEnumerator runs as a coroutine. An exception is logged and the frame goes on.
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Find(Type type, string name, bool withArg) {
			string key = type.FullName + ":" + name + withArg;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
			return methods[key] = m;
		}

		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool withArg = false) {
			var m = Find(b.GetType(), name, withArg);
			if (m == null) return false;
			try {
				var args = m.GetParameters().Length == 0 ? null : new[] { arg };
				var result = m.Invoke(b, args);
				if (result is IEnumerator) StartRoutine(b, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				Exception(e.InnerException);
			}
			return true;
		}

		// To every script on the object (engine events reach disabled scripts too, as in Unity).
		internal static bool Send(GameObject g, string name, object arg) {
			bool found = false;
			foreach (var b in g.comps.OfType<MonoBehaviour>().ToList())
				if (b && b.awake) found |= Call(b, name, arg, arg != null);
			return found;
		}

		internal static void Exception(Exception e) { Log.Add("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }

		// Coroutines: run at once to their first yield; WaitForSeconds counts scaled time; any other
		// value waits one frame. They end with their object.
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float at; public int frame; public Coroutine handle; public Coroutine waitFor; }
		internal class Invoker { public MonoBehaviour owner; public string method; public float at, rate; }

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body, handle = new Coroutine() };
			routines.Add(r);
			Resume(r);
			return r.handle;
		}
		static void Resume(Routine r) {
			if (r.waitFor != null && !r.waitFor.done) return;
			bool more;
			try { more = r.body.MoveNext(); } catch (Exception e) { Exception(e); more = false; }
			if (!more) { routines.Remove(r); r.handle.done = true; return; }
			var w = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.at = w != null ? Time.time + w.seconds : 0;
			r.waitFor = r.body.Current as Coroutine;
		}

		internal static void ScheduleDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		static void Kill(Object o) {
			if (o.destroyed) return;
			var g = o as GameObject;
			if (g != null) {
				foreach (Transform c in g.transform) Kill(c.gameObject);
				if (g.transform.parent != null) g.transform.parent.kids.Remove(g.transform);
				foreach (var c in g.comps) c.destroyed = true;
				objects.Remove(g);
			} else {
				var c = (Component)o;
				c.gameObject.comps.Remove(c);
			}
			o.destroyed = true;
		}

		// Unity's serialization defaults for a script: new instances for null fields of serializable
		// plain classes, empty arrays for null arrays (their null slots of such classes filled), "" for null strings.
		internal static void ApplySerializationDefaults(object target, int depth) {
			// Nesting stops after depth 4 here, where Unity's serialization depth limit is 10.
			if (depth > 4) return;
			foreach (var f in Fields(target.GetType())) {
				var ft = f.FieldType;
				var v = f.GetValue(target);
				if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); }
				else if (ft.IsArray && ft.GetArrayRank() == 1) {
					var arr = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
					if (Plain(ft.GetElementType()))
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null) arr.SetValue(Fresh(ft.GetElementType(), depth), i);
					f.SetValue(target, arr);
				} else if (Plain(ft) && v == null) f.SetValue(target, Fresh(ft, depth));
			}
		}
		static object Fresh(Type t, int depth) {
			var e = Activator.CreateInstance(t);
			ApplySerializationDefaults(e, depth + 1);
			return e;
		}
		static bool Plain(Type t) { return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null; }
		static IEnumerable<FieldInfo> Fields(Type t) {
			for (; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
		}

		// Instantiate's copy: objects, components and children, then references inside the copy remapped.
		internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			var g = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
			map[src] = g;
			g.comps.Clear();
			foreach (var c in src.comps) {
				var copy = c.CloneFor(g);
				g.comps.Add(copy);
				map[c] = copy;
			}
			if (parent != null) { parent.kids.Add(g.transform); g.transform.par = parent; }
			foreach (Transform child in src.transform) CloneTree(child.gameObject, g.transform, map);
			return g;
		}
		internal static void Remap(object target, Dictionary<object, object> map, int depth) {
			if (depth > 4) return;
			for (var t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(target, Copy(f.GetValue(target), map, depth));
		}
		static object Copy(object v, Dictionary<object, object> map, int depth) {
			object m;
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			if (v is Array && ((Array)v).Rank == 1) {
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (Plain(v.GetType())) {
				var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				Remap(c, map, depth + 1);
				return c;
			}
			return v;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Equal to deltaTime here; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get; set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape, Space, Return, LeftArrow, RightArrow, UpArrow, DownArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		public static bool GetButton(string name) { return Host.Held.Contains(name); }
		public static bool GetButtonDown(string name) { return Host.Held.Contains(name) && !Host.heldBefore.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
		public static float GetAxisRaw(string name) { float v; return Host.Axes.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// Returns the raw value at once, unlike Unity, where keyboard axes ramp toward it.
		/// </summary>
		public static float GetAxis(string name) { return GetAxisRaw(name); }
		public static Vector3 mousePosition { get { return Host.MousePosition; } }
		public static Touch[] touches { get { return Host.Touches.ToArray(); } }
		public static int touchCount { get { return Host.Touches.Count; } }
		public static Touch GetTouch(int index) { return Host.Touches[index]; }
		public static Vector3 acceleration { get { return Host.Acceleration; } }
		public static DeviceOrientation deviceOrientation { get { return Host.Orientation; } }
	}

	public enum SystemLanguage { English, Polish, German, French }

	public static class Application {
		// The stand-in plays the editor's play mode.
		public static bool isEditor { get { return true; } }
		public static SystemLanguage systemLanguage { get; set; }
		/// <summary>
		/// Settable here; in Unity loadedLevel and loadedLevelName are read only.
		/// </summary>
		public static int loadedLevel { get; set; }
		public static string loadedLevelName { get; set; }
		/// <summary>
		/// Only records the name and logs it; Unity loads that scene, replacing the current
		/// objects.
		/// </summary>
		public static void LoadLevel(string name) { Host.LevelAsked = name; Debug.Log("LoadLevel " + name); }
		public static void LoadLevel(int index) { Host.LevelAsked = "#" + index; Debug.Log("LoadLevel #" + index); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Screen {
		/// <summary>
		/// Plain writable fields here; in Unity these are read-only properties reporting the real
		/// window.
		/// </summary>
		public static int width = 1024, height = 768;
		public static bool showCursor = true, lockCursor, fullScreen;
		public static int sleepTimeout;
	}

	// In memory, as long as the process lives.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	// Reads the files that ship in the game's Resources folder beside the build.
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path) {
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null) return null;
			var n = Path.GetFileName(path);
			var bytes = File.ReadAllBytes(file);
			switch (Path.GetExtension(file).ToLowerInvariant()) {
				// Only the size is read and the pixels stay unset, unlike Unity, which loads the
				// image.
				case ".png": o = new Texture2D(Big(bytes, 16), Big(bytes, 20)) { name = n }; break;
				case ".wav": o = new AudioClip { name = n, length = WavLength(bytes) }; break;
				case ".prefab": o = Host.Prefab(n); break;
				// Any other file becomes a Font here; Unity loads each asset by its real type.
				default: o = new Font { name = n }; break;
			}
			return loaded[path] = o;
		}
		static int Big(byte[] b, int at) { return b.Length < at + 4 ? 0 : b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
		static float WavLength(byte[] b) {
			int channels = BitConverter.ToInt16(b, 22), rate = BitConverter.ToInt32(b, 24), bits = BitConverter.ToInt16(b, 34);
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
				if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a')
					return BitConverter.ToInt32(b, i + 4) / (float)(rate * channels * bits / 8);
			return 0;
		}
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug {
		public static void Log(object message) { Host.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Log.Add("Warning: " + message); }
		public static void LogError(object message) { Host.Log.Add("Error: " + message); }
	}
}
