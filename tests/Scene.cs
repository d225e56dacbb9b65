// Shared helpers: a fresh engine and prefs for every test, and short ways to reach what the scene holds.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene {
	protected Scene() {
		Host.NewScene();
		PlayerPrefs.DeleteAll();
		Application.systemLanguage = SystemLanguage.English;
		Application.loadedLevel = 1;
		Screen.width = 1024; Screen.height = 768;
		menustars.goInLevels = false;
	}

	protected static T Get<T>(GameObject g) where T : Component { return g.GetComponent<T>(); }
	protected static GameObject Obj(string name, float x, float y, params System.Type[] components) { return Level.Obj(name, x, y, components); }
	protected static GameController Gc { get { return Get<GameController>(Level.MainScript); } }
	protected static PlayerController Pc { get { return Get<PlayerController>(Level.Player); } }
	protected static Vector3 Pos { get { return Level.Player.transform.position; } set { Level.Player.transform.position = value; } }
	protected static AudioClip Clip(string name, float length = 0.5f) { return Host.Clip(name, length); }

	protected static void Axis(float horizontal) { Host.Axes["Horizontal"] = horizontal; }
	protected static bool Drew(string what) { return Host.Drawn.Any(d => d.what == what); }
	protected static Drawn Drawing(string what) { return Host.Drawn.Last(d => d.what == what); }

	// Clicks the middle of what the last frame drew under that name, then plays the frame.
	protected static void ClickOn(string what) {
		var r = Drawing(what).rect;
		Host.Click(r.x + r.width / 2, Screen.height - (r.y + r.height / 2));
		Host.Frame();
	}

	// A finger on the middle of what the last frame drew under that name.
	protected static void TouchOn(string what) {
		var r = Drawing(what).rect;
		Host.Touches.Add(Finger(r.x + r.width / 2, Screen.height - (r.y + r.height / 2)));
	}

	protected static Touch Finger(float x, float y, TouchPhase phase = TouchPhase.Began, int taps = 1) {
		return new Touch { position = new Vector2(x, y), phase = phase, tapCount = taps };
	}
}
