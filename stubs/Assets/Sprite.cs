// Stand-in for the third-party sprite animation asset, written from the game's calls (PlayerAnimator,
// PlayerFootsteps, BatutScript, SemaforScript, GameController). A sprite holds named animations that
// the host (the scene) sets up; DoAnim plays one, and its frames advance with game time.
using UnityEngine;

[System.Serializable]
public class SpriteAnim {
	public string name;
	public int frameCount = 1;
	public float framesPerSecond = 10;
	public bool loop = true;
	[System.NonSerialized]
	public float elapsed;

	// The current frame index.
	public int GetCurPosition() {
		int frame = (int)(elapsed * framesPerSecond);
		return loop ? frame % frameCount : Mathf.Min(frame, frameCount - 1);
	}
}

public class SpriteRoot : MonoBehaviour {
	public enum WINDING_ORDER { CCW, CW }
	public WINDING_ORDER winding = WINDING_ORDER.CW;
	public float height = 1;
}

public class AutoSpriteBase : SpriteRoot {
	public SpriteAnim[] animations;
	SpriteAnim current;

	// Starts the named animation unless it is the one already playing.
	public void DoAnim(string name) {
		if (current != null && current.name == name) return;
		foreach (SpriteAnim a in animations)
			if (a.name == name) {
				current = a;
				current.elapsed = 0;
			}
	}

	public SpriteAnim GetCurAnim() {
		return current;
	}

	public void Update() {
		if (current != null)
			current.elapsed += Time.deltaTime;
	}
}

public class PackedSprite : AutoSpriteBase {
}
