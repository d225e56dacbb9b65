// Stand-in for the third-party camera fade asset, written from the game's calls (GameIntro, GameMenu,
// GameStory, GameOutro, LevelIntro, GUIAction): a screen overlay colour that moves to a target over
// game time and is drawn over the whole screen while it shows.
using UnityEngine;

public class CameraFade : MonoBehaviour {
	Color from, to, current = new Color(0, 0, 0, 0);
	float duration, elapsed;
	Texture2D overlay;

	public void SetScreenOverlayColor(Color color) {
		current = from = to = color;
		duration = 0;
	}

	public void StartFade(Color color, float seconds) {
		from = current;
		to = color;
		duration = seconds;
		elapsed = 0;
	}

	public void Update() {
		if (duration <= 0) return;
		elapsed += Time.deltaTime;
		current = Color.Lerp(from, to, elapsed / duration);
	}

	public void OnGUI() {
		if (current.a <= 0) return;
		if (!overlay) overlay = new Texture2D(1, 1) { name = "CameraFade" };
		GUI.depth = -1000;
		Color before = GUI.color;
		GUI.color = current;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlay);
		GUI.color = before;
	}
}
