// Stand-in for the Unity engine, written from the game's calls: renderers, cameras, the immediate GUI,
// GUI elements and audio. Nothing is rendered: what is drawn and heard is recorded for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTextureOffset(string property, Vector2 offset) { props[property] = offset; }
		public Vector2 GetTextureOffset(string property) { object v; return props.TryGetValue(property, out v) ? (Vector2)v : Vector2.zero; }
		public void SetFloat(string property, float value) { props[property] = value; }
		public float GetFloat(string property) { object v; return props.TryGetValue(property, out v) ? (float)v : 0; }
		internal Material Copy() { var m = new Material { color = color, name = name }; foreach (var p in props) m.props[p.Key] = p.Value; return m; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = { new Material() };
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
		// Inside the main camera's orthographic view.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Camera.InView(transform.position); } }
		internal override Component CloneFor(GameObject owner) {
			var r = (Renderer)base.CloneFor(owner);
			r.mats = mats.Select(m => m.Copy()).ToArray();
			return r;
		}
	}

	public class LineRenderer : Renderer {
		readonly Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class TextMesh : Component { public string text = ""; }
	public class ParticleEmitter : Component { public bool emit = true; }

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode;
	}

	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[Math.Max(width * height, 0)]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Coordinates outside the texture throw here or land on another row; Unity clamps or
		/// repeats them by the wrap mode.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		/// <summary>
		/// Does nothing here; in Unity it uploads the set pixels to the graphics card.
		/// </summary>
		public void Apply() { }
	}

	public class Font : Object { }

	public class AnimationClip : Object { }
	public class AnimationState { public string name; public float speed = 1; }
	public class Animation : Behaviour {
		public AnimationClip clip;
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			// An unknown name makes a new state here; Unity returns null for a clip the component
			// does not hold.
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name }; return s; }
		}
		/// <summary>
		/// Always true and plays nothing; Unity returns false when no clip of that name exists.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main {
			get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		/// <summary>
		/// Always an orthographic, unrotated view along +z; Unity uses the camera's real projection
		/// and rotation.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
		internal static bool InView(Vector3 p) {
			var cam = main;
			if (!cam) return false;
			var s = cam.WorldToScreenPoint(p);
			return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
		}
	}

	public class GUILayer : Behaviour {
		public GUIElement HitTest(Vector3 screenPosition) { return Hit(screenPosition); }
		// The front-most element (highest z) under the point.
		internal static GUIElement Hit(Vector3 p) {
			return Host.Live().SelectMany(g => g.comps.OfType<GUIElement>()).Where(e => e.enabled && e.GetScreenRect().Contains(p))
				.OrderByDescending(e => e.transform.position.z).FirstOrDefault();
		}
	}

	// Placed by its transform: x, y in viewport units, the scale as a share of the screen, plus pixelInset.
	public class GUIElement : Behaviour {
		public Rect pixelInset;
		public Rect GetScreenRect() {
			var p = transform.position; var s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}
	public class GUITexture : GUIElement { public Texture texture; }
	public class GUIText : GUIElement { public string text = ""; }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextClipping { Overflow, Clip }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle {
		public TextAnchor alignment;
		public TextClipping clipping;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}
	public class GUISkin : Object { }

	// The immediate GUI: each call is recorded for the host; a Button is pressed when the host's click of
	// this frame falls in its rect (GUI y counts from the top).
	public static class GUI {
		public static Color color = Color.white, backgroundColor = Color.white;
		public static int depth;
		public static GUISkin skin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 Offset { get { return groups.Count == 0 ? Vector2.zero : groups.Peek(); } }

		static void Record(string what, Rect r) {
			Host.Drawn.Add(new Drawn { what = what, rect = new Rect(r.x + Offset.x, r.y + Offset.y, r.width, r.height), color = color });
		}
		public static void Label(Rect r, string text) { Record(text, r); }
		public static void Label(Rect r, string text, GUIStyle style) { Record(text, r); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record(image ? image.name : "", r); }
		public static void DrawTexture(Rect r, Texture image) { Record(image ? image.name : "", r); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { DrawTexture(r, image); }
		public static bool Button(Rect r, Texture image) { return Button(r, image ? image.name : ""); }
		/// <summary>
		/// Unity returns true when the mouse is released over the button.
		/// </summary>
		public static bool Button(Rect r, string text) {
			Record(text, r);
			var p = Host.MousePosition;
			return Host.clicking && new Rect(r.x + Offset.x, r.y + Offset.y, r.width, r.height).Contains(new Vector2(p.x, Screen.height - p.y));
		}
		public static void BeginGroup(Rect r) { groups.Push(Offset + new Vector2(r.x, r.y)); }
		public static void EndGroup() { groups.Pop(); }
	}

	public class AudioClip : Object {
		public float length { get; internal set; }
	}

	public static class AudioListener { public static float volume = 1; }

	// Clips started are kept for the host (Host.Sounds).
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
		float started = -1;
		public bool isPlaying { get { return started >= 0 && clip && (Time.time - started) * pitch < clip.length; } }
		public void Play() {
			if (!clip) return;
			started = Time.time;
			Host.Sounds.Add(clip.name);
		}
		public void Stop() { started = -1; }
		public void PlayOneShot(AudioClip c, float volumeScale) {
			if (c) Host.Sounds.Add(c.name);
			else Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
		}
	}
}
