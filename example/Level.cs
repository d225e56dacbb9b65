// Builds the scene "level0" in code, as the level holds the game's objects and components
// (scenes are not written as files). Clips and pictures a scene would assign are blank placeholders.
using System;
using UnityEngine;

public static class Level {
	/// <summary>
	/// Filled by Build and read by Program afterwards; a second Build overwrites them with the new
	/// scene's objects.
	/// </summary>
	public static GameObject MainScript, Player, Cam, Music, Goodie, Enemy, End, Stars;
	/// <summary>
	/// Five slots, one per hero; the index is the one GameController.GetActivePlayer returns in
	/// Program, and it also picks the avatar texture, the stats entry and the clip names below.
	/// </summary>
	public static GameObject[] Heroes = new GameObject[5];

	/// <summary>
	/// Components are added in the order given and z is always 0, so a caller that needs depth sets
	/// the position again, as the camera does.
	/// </summary>
	public static GameObject Obj(string name, float x, float y, params Type[] components) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		foreach (var t in components) g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// The box gets depth 10 in z and stays centred on the object, so w and h are full widths:
	/// Ground, at y -2 with h 4, has its top at y 0.
	/// </summary>
	public static BoxCollider Box(GameObject g, float w, float h, bool trigger) {
		var b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 10);
		b.isTrigger = trigger;
		return b;
	}

	public static T Get<T>(GameObject g) where T : Component { return g.GetComponent<T>(); }

	/// <summary>
	/// Every clip is 0.5 s long, which is what AudioSource.isPlaying measures against.
	/// </summary>
	static AudioClip Clip(string name) { return Host.Clip(name, 0.5f); }

	/// <summary>
	/// A new prefab on each call, so the goodie and the enemy's hit box get separate popups.
	/// </summary>
	public static GameObject ScorePopup() {
		return Host.Prefab("scorepopup", typeof(TextMesh), typeof(Renderer), typeof(ScorePopUpScript));
	}

	// Heroes: 1 can duck, 2 cannot jump (GameController's rule), 3 can roll, 4 can push.
	public static void Build() {
		// NewScene clears the host's objects, input and output and resets time and physics, so it
		// must come before anything is created.
		Host.NewScene();
		Screen.width = 1024; Screen.height = 768;
		Application.loadedLevel = 1;
		Application.loadedLevelName = "level0";
		// Set after NewScene, which puts gravity back to -9.81.
		Physics.gravity = new Vector3(0, -20, 0);

		Cam = Obj("Main Camera", 8, 12, typeof(Camera), typeof(GUILayer), typeof(CameraScript), typeof(CameraFade), typeof(HUD));
		Cam.tag = "MainCamera";
		// Obj put the camera at z 0; at -50 the z from WorldToScreenPoint (p.z - c.z) is positive,
		// 50 for objects at z 0.
		Cam.transform.position = new Vector3(8, 12, -50);
		// With a 1024 by 768 screen the view is 40 units high and about 53.3 wide, so from (8, 12)
		// it shows x -18.7 to 34.7 and y -8 to 32.
		Get<Camera>(Cam).orthographicSize = 20;
		Get<CameraScript>(Cam).origOffset = new Vector3(0, 5, 0);
		var hud = Get<HUD>(Cam);
		hud.playerAvatar = new Texture[5];
		for (int i = 0; i < 5; i++) hud.playerAvatar[i] = Host.Texture("avatar" + i);
		hud.quitImg = Host.Texture("quit"); hud.yesImg = Host.Texture("yes"); hud.noImg = Host.Texture("no");

		// _MainScript comes first, so GameController wakes before the player's scripts that read it.
		MainScript = Obj("_MainScript", 0, 0, typeof(GameController), typeof(Timer), typeof(LevelIntro), typeof(GoodieHUD), typeof(CustomCursor));
		Player = Obj("_Player", 0, 7.5f, typeof(CharacterController), typeof(PlayerController), typeof(PlayerRoll),
			typeof(CharacterPusher), typeof(PlayerHealth), typeof(PlayerDuck), typeof(AudioSource));
		Player.tag = "Player";
		Get<CharacterController>(Player).radius = 1.5f;
		for (int i = 0; i < 5; i++) {
			// All five heroes are children of Player at its position, so they move with its single
			// CharacterController and PlayerController.
			var h = Heroes[i] = Obj("hero" + i, 0, 7.5f, typeof(Renderer), typeof(PackedSprite), typeof(PlayerAnimator), typeof(PlayerFootsteps), typeof(PlayerSounds));
			h.transform.parent = Player.transform;
			var sprite = Get<PackedSprite>(h);
			// Hero 2's sprite is 12 high, every other hero's 19.18525.
			sprite.height = i == 2 ? 12 : 19.18525f;
			// DoAnim finds these by name; unset counts keep one frame at 10 fps, so only walk (8
			// frames at 12 fps, a loop in about 0.67 s) and duck (4 frames, 0.4 s) change frame.
			// After 0.5 s of walk the frame is (int)(0.5 * 12) % 8 = 6.
			sprite.animations = new[] {
				new SpriteAnim { name = "idle" }, new SpriteAnim { name = "walk", frameCount = 8, framesPerSecond = 12 },
				new SpriteAnim { name = "duck", frameCount = 4 }, new SpriteAnim { name = "duckidle" },
				new SpriteAnim { name = "jumpup" }, new SpriteAnim { name = "jumpdown" } };
			var steps = Get<PlayerFootsteps>(h);
			steps.grassSteps = new[] { Clip("step") };
			steps.sound2frame = 4;
			var sounds = Get<PlayerSounds>(h);
			// Clip names carry the hero index, so the printed sounds show which hero jumped, was
			// hurt or died.
			sounds.jumpSfx = new[] { Clip("jump" + i) };
			sounds.hurtSfx = new[] { Clip("hurt" + i) };
			sounds.dieSfx = new[] { Clip("die" + i) };
		}

		var gc = Get<GameController>(MainScript);
		// The same array object as Heroes, not a copy, so both refer to the same five heroes.
		gc.pluszakiGO = Heroes;
		gc.changeParticles = Host.Prefab("changeParticles", typeof(DestroyAfter));
		gc.chargeHeroSfx = Clip("changeHero");
		gc.stats[1].canduck = true;
		gc.stats[3].canroll = true;
		gc.stats[4].canpush = true;
		var gh = Get<GoodieHUD>(MainScript);
		// The same tag the Goodie object gets below.
		gh.goodieTag = new[] { "Goodie" };
		gh.goodieTex = new[] { Host.Texture("goodieIcon") };

		Music = Obj("Music", 0, 0, typeof(AudioSource), typeof(SoundController));
		Get<AudioSource>(Music).clip = Clip("music");

		Box(Obj("Ground", 75, -2), 170, 4, false);
		// The trigger is 400 wide at y -40, spanning x -125 to 275, so it lies below the whole
		// ground (x -10 to 160).
		var pit = Obj("Pit", 75, -40);
		pit.tag = "InstantDie";
		Box(pit, 400, 10, true);
		// Box returns the collider, so .gameObject leads back to the object to reach its
		// CheckpointTrigger; this one, at the player's start x, is flagged as the start.
		Get<CheckpointTrigger>(Box(Obj("StartCheckpoint", 0, 7.5f, typeof(CheckpointTrigger)), 2, 15, true).gameObject).StartCheckpoint = true;
		// Second checkpoint at x 60, the same 2 by 15 upright strip from y 0 to 15.
		Box(Obj("Checkpoint", 60, 7.5f, typeof(CheckpointTrigger)), 2, 15, true);

		// At x 30, between the start and the second checkpoint; LocatorHUD can point to it while
		// it is off screen.
		Goodie = Obj("Goodie", 30, 4, typeof(Renderer), typeof(GoodieScript), typeof(LocatorHUD));
		Goodie.tag = "Goodie";
		var goodie = Get<GoodieScript>(Goodie);
		goodie.AddPoints = 50;
		goodie.sfx = new[] { Clip("goodie") };
		goodie.scorepopup = ScorePopup();

		// The same movement component as the player, switched to CPU control below; at y 1.5 with
		// height 3 its capsule spans y 0 to 3, resting on the ground's top.
		Enemy = Obj("Enemy", 100, 1.5f, typeof(CharacterController), typeof(PlayerController), typeof(CPUSteering), typeof(AudioSource));
		Get<CharacterController>(Enemy).height = 3;
		Get<CharacterController>(Enemy).radius = 1.5f;
		Get<PlayerController>(Enemy).CPUControl = true;
		Get<CPUSteering>(Enemy).patrolRange = 4;
		var enemySprite = Obj("Sprite", 100, 1.5f, typeof(Renderer), typeof(PlayerSounds));
		enemySprite.transform.parent = Enemy.transform;
		Get<PlayerSounds>(enemySprite).dieSfx = new[] { Clip("enemyDie") };
		// A 4 by 4 trigger child centred at (100, 2), over the enemy's body.
		var hit = Obj("Hit", 100, 2, typeof(CPUStuff));
		Box(hit, 4, 4, true);
		hit.transform.parent = Enemy.transform;
		Get<CPUStuff>(hit).scorepopup = ScorePopup();

		// At x 140, before the ground ends at 160.
		End = Obj("EndLevel", 140, 7.5f, typeof(EndLevelTrigger));
		Box(End, 2, 15, true);
		Get<EndLevelTrigger>(End).nextname = "level1";
		// Its position is in viewport units (the screen centre); it starts inactive, and
		// EndLevelTrigger holds a reference to it.
		Stars = Obj("Stars", 0.5f, 0.5f, typeof(GUIText), typeof(starsScript));
		Stars.active = false;
		Get<EndLevelTrigger>(End).stars = Stars;
		var ss = Get<starsScript>(Stars);
		ss.timeText = Get<GUIText>(Stars);
		ss.stars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Stars 1 to 3 at viewport x 0.4, 0.5 and 0.6, each hidden until shown.
			ss.stars[i] = Obj("Star" + (i + 1), 0.4f + 0.1f * i, 0.6f, typeof(GUITexture));
			ss.stars[i].active = false;
		}
		ss.buttons = Obj("Buttons", 0.5f, 0.2f, typeof(GUITexture), typeof(GUIAction));
		// z 1 puts it in front in GUILayer hit tests, which pick the highest z; with scale 0.2 by
		// 0.1 its rect on a 1024 by 768 screen is x 409.6 to 614.4 and y 115.2 to 192 from the
		// bottom.
		ss.buttons.transform.position = new Vector3(0.5f, 0.2f, 1);
		ss.buttons.transform.localScale = new Vector3(0.2f, 0.1f, 1);
		Get<GUIAction>(ss.buttons).kont = true;
		ss.buttons.active = false;
	}
}
