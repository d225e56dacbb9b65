/*
 * Drives a built level frame by frame and checks the game's scripts end to end. Each test starts
 * with Level.Build, feeds input through Axis, Host.Held, Host.Touches, ClickOn, TouchOn or
 * Host.Click, and advances time with Host.Frame or Host.Run. It then asserts on the player's
 * position, the names collected in Host.Sounds, what was drawn and the fields of game components.
 * Tests that try more than one setup call Level.Build again between them and set up each part
 * anew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Scene {
	/// <summary>
	/// The default hero walks, the camera leads it, footstep pitch follows speed, and one jump
	/// rises 4.5 to 5.5 units and lands back at the starting height within 60 frames.
	/// </summary>
	[Fact]
	public void L1_RunAndJump() {
		Level.Build();
		Level.Player.AddComponent<SoundRelatedToSpeed>();
		Host.Frame();
		Assert.True(Drawing("CameraFade").color.a > 0.9f);
		Host.Run(0.5f);
		var y0 = Pos.y;
		Assert.Equal("idle", Get<PackedSprite>(Level.Heroes[0]).GetCurAnim().name);
		Axis(1);
		Host.Run(1);
		Assert.InRange(Pc.movement.speed, 7.5f, 8.01f);
		Assert.InRange(Pos.x, 5, 8);
		Assert.True(Level.Cam.transform.position.x > Pos.x);
		// Pitch is linear in speed: at speed 8 the expected pitch is 8 * 0.35 + 0.5 = 3.3.
		Assert.Equal(Pc.movement.speed * .35f + .5f, Level.Player.audio.pitch, 3);
		Assert.Equal("walk", Get<PackedSprite>(Level.Heroes[0]).GetCurAnim().name);
		Assert.Contains("step", Host.Sounds);
		Axis(0);
		// Jump is held for exactly one frame, so the jump sound and the "jumpup" animation must
		// start from a single press.
		Host.Held.Add("Jump");
		Host.Frame();
		Host.Held.Clear();
		Assert.Contains("jump0", Host.Sounds);
		Assert.Equal("jumpup", Get<PackedSprite>(Level.Heroes[0]).GetCurAnim().name);
		float top = 0;
		// top keeps the highest y seen over the 60 frames, which must cover the whole arc.
		for (int i = 0; i < 60; i++) { Host.Frame(); top = Mathf.Max(top, Pos.y); }
		Assert.InRange(top - y0, 4.5f, 5.5f);
		Assert.True(Pc.IsGrounded());
		Assert.Equal(y0, Pos.y, 2);
		// Once three more seconds have run, CameraFade is no longer drawn, so the opening fade has
		// ended.
		Host.Run(3);
		Assert.False(Drew("CameraFade"));
	}

	/// <summary>
	/// The timer stays stopped and shows "00:00.0" until the player first moves.
	/// </summary>
	[Fact]
	public void L2_LevelTimer() {
		Level.Build();
		Host.Run(1);
		var timer = Get<Timer>(Level.MainScript);
		Assert.False(timer.run);
		Assert.True(Drew("00:00.0"));
		Axis(1);
		Host.Run(1.5f);
		Assert.True(timer.run);
		Assert.Matches(@"^00:01\.\d$", Gc.score);
		Assert.True(Drew(Gc.score));
		var before = timer.curTime;
		Gc.AddScore(10);
		Host.Frame();
		// AddScore(10) must take one second off curTime while the frame still adds one Host.Step:
		// from 3.0 the check expects 2.0 plus one step.
		Assert.Equal(before + Host.Step - 1, timer.curTime, 3);
		Axis(0);
		Host.Frame();
		// SleepTime(true), and later endLevel, must each keep curTime unchanged over a full
		// second.
		Gc.SleepTime(true);
		before = timer.curTime;
		Host.Run(1);
		Assert.Equal(before, timer.curTime, 3);
		Gc.SleepTime(false);
		Gc.endLevel = true;
		Host.Frame();
		before = timer.curTime;
		Host.Run(1);
		Assert.Equal(before, timer.curTime, 3);
	}

	/// <summary>
	/// Clicking avatar2 switches to the third hero, whose jump is disabled.
	/// </summary>
	[Fact]
	public void L3_ChangeHero() {
		Level.Build();
		Host.Run(0.5f);
		ClickOn("avatar2");
		Assert.Equal(2, Gc.GetActivePlayer());
		// Exactly one of the five heroes, at index 2, is left active.
		Assert.Equal(new[] { false, false, true, false, false }, Level.Heroes.Select(h => h.active));
		Assert.False(Pc.jump.enabled);
		// The controller height expected for this hero is 12 * 0.75 = 9.
		Assert.Equal(12 * 0.75f, Get<CharacterController>(Level.Player).height, 3);
		Assert.Contains("changeHero", Host.Sounds);
		Assert.NotNull(GameObject.Find("changeParticles(Clone)"));
		// changedHero is true only until the next frame.
		Assert.True(Gc.changedHero);
		Host.Frame();
		Assert.False(Gc.changedHero);
		var y = Pos.y;
		// With jump disabled, holding Jump for 0.3 seconds must leave y the same to two places.
		Host.Held.Add("Jump");
		Host.Run(0.3f);
		Assert.Equal(y, Pos.y, 2);
	}

	[Fact]
	public void L4_DuckAndRoll() {
		Level.Build();
		Get<HUD>(Level.Cam).showDownArrow = true;
		Host.Run(0.2f);
		Gc.ChangePlayer(1, false, true);
		var cc = Get<CharacterController>(Level.Player);
		var full = cc.height;
		Host.Frame();
		// Touching "down" while moving ducks hero 1: the "duck" animation plays and the height
		// drops to 0.6 of full, so a height of 10 becomes 6.
		TouchOn("down");
		Axis(1);
		Host.Run(0.3f);
		Assert.Equal("duck", Get<PackedSprite>(Level.Heroes[1]).GetCurAnim().name);
		Assert.Equal(full * 0.6f, cc.height, 3);
		// Releasing the touch gives back full height within 0.1 seconds, and the held Down key
		// must duck again the same way.
		Host.Touches.Clear();
		Host.Run(0.1f);
		Assert.Equal(full, cc.height, 3);
		Host.Held.Add("Down");
		Host.Run(0.3f);
		Assert.Equal(full * 0.6f, cc.height, 3);
		Host.Held.Clear();

		Gc.ChangePlayer(3, false, true);
		Axis(0);
		Host.Run(0.5f);
		// For hero 3, a one-frame press of Axis(1) after standing still, then release, starts a
		// roll faster than 8; it ends within 0.6 seconds, and the same tap to the left rolls
		// again.
		Axis(1);
		Host.Frame();
		Axis(0);
		Host.Run(0.5f);
		var roll = Get<PlayerRoll>(Level.Player);
		Assert.True(roll.doroll);
		Assert.True(Pc.movement.speed > 8);
		Host.Run(0.6f);
		Assert.False(roll.doroll);
		Assert.False(Pc.IsRollMoving());
		Axis(-1);
		Host.Frame();
		Axis(0);
		Host.Run(0.5f);
		Assert.True(roll.doroll);
		Assert.True(Pc.movement.speed > 8);
	}

	/// <summary>
	/// Three steering modes, each on a fresh level.
	/// </summary>
	[Fact]
	public void L5_TouchAndTiltSteering() {
		Level.Build();
		Host.Frame();
		TouchOn("right");
		Host.Run(0.5f);
		Assert.True(Pos.x > 1);

		Level.Build();
		// With "_sterring" set to 1, a touch at x 20 moves the player left past -1, and a new
		// touch at x 900 starts a jump.
		PlayerPrefs.SetInt("_sterring", 1);
		Host.Touches.Add(Finger(20, 384));
		Host.Run(0.5f);
		Assert.True(Pos.x < -1);
		Host.Touches.Clear();
		Host.Run(0.5f);
		Host.Touches.Add(Finger(900, 384, TouchPhase.Began, 2));
		Host.Frame();
		Assert.True(Pc.IsJumping());

		Level.Build();
		// With flySteer, holding Jump sets inAirVelocity.y to exactly 10 and lifts the player more
		// than 0.5.
		Pc.flySteer = true;
		Host.Run(0.5f);
		var y = Pos.y;
		Host.Held.Add("Jump");
		Host.Run(0.5f);
		Assert.Equal(10, Pc.movement.inAirVelocity.y, 3);
		Assert.True(Pos.y > y + 0.5f);
		Host.Held.Clear();
		Pc.flySteer = false;
		// In tilt steering in LandscapeRight, an acceleration y of 0.1 must give HorizontalInput
		// 0.5, five times the tilt.
		Pc.raceSteer = Pc.accSteer = true;
		Host.Orientation = DeviceOrientation.LandscapeRight;
		Host.Acceleration = new Vector3(0, 0.1f, 0);
		Host.Frame();
		Assert.Equal(0.5f, Pc.input.HorizontalInput, 3);
	}

	[Fact]
	public void L6_Hurt() {
		Level.Build();
		// The enemy is put at x 8, in the path of a one-second run to the right.
		Level.Enemy.transform.position = new Vector3(8, 1.5f, 0);
		Host.Run(0.5f);
		Axis(1);
		Host.Run(1);
		Axis(0);
		// After the hit the player has godmode and slowDown, and health 5.
		Assert.True(Gc.godmode);
		Assert.Contains("hurt0", Host.Sounds);
		Assert.True(Pc.movement.slowDown);
		Assert.Equal(5, Gc.GetHealth());
		// Alpha is sampled over 30 frames and must dip below 0.9 at least once, so the hero blinks
		// while hurt.
		var alphas = Enumerable.Range(0, 30).Select(i => { Host.Frame(); return Level.Heroes[0].renderer.material.color.a; }).ToList();
		Assert.True(alphas.Min() < 0.9f);
		Host.Sounds.Clear();
		// A second hurt while godmode is on must not play "hurt0".
		Gc.HurtPlayer();
		Host.Frame();
		Assert.DoesNotContain("hurt0", Host.Sounds);
		// After 4.5 more seconds godmode and slowDown are off and alpha is back to 1.
		Host.Run(4.5f);
		Assert.False(Gc.godmode);
		Assert.False(Pc.movement.slowDown);
		Assert.Equal(1, Level.Heroes[0].renderer.material.color.a);
	}

	[Fact]
	public void L7_KillEnemies() {
		Level.Build();
		Level.Enemy.transform.position = new Vector3(20, 1.5f, 0);
		// Steering is off so the enemy stays at x 20, under the player dropped from y 18.
		Get<CPUSteering>(Level.Enemy).enabled = false;
		Host.Run(0.5f);
		Pos = new Vector3(20, 18, 0);
		Host.Run(1);
		Assert.Contains("enemyDie", Host.Sounds);
		// The kill shows a "-10" popup and sets the timer's dec to 10; the enemy still exists just
		// after and is gone two seconds later.
		Assert.Equal("-10", Get<TextMesh>(GameObject.Find("scorepopup(Clone)")).text);
		Assert.Equal(10, Get<Timer>(Level.MainScript).dec, 3);
		Assert.True(Level.Enemy);
		Host.Run(2);
		Assert.False(Level.Enemy);

		Level.Build();
		Level.Enemy.transform.position = new Vector3(20, 1.5f, 0);
		// The bullet leaves x 10 at 50 units a second with gravity off, so it reaches the enemy at
		// x 20 in about 0.2 seconds; the bullet is destroyed and the enemy dies.
		var bullet = Obj("Bullet", 10, 2, typeof(Rigidbody));
		bullet.tag = "PlayerBullet";
		Level.Box(bullet, 1, 1, true);
		Get<Rigidbody>(bullet).useGravity = false;
		Get<Rigidbody>(bullet).velocity = new Vector3(50, 0, 0);
		Host.Run(0.5f);
		Assert.False(bullet);
		Assert.Contains("enemyDie", Host.Sounds);
	}

	[Fact]
	public void L8_EnemyMovement() {
		Level.Build();
		var enemy = Get<PlayerController>(Level.Enemy);
		Host.Run(2);
		// With the player far away, the enemy sleeps and stays at x 100.
		Assert.True(enemy.sleep);
		Assert.Equal(100, Level.Enemy.transform.position.x, 3);
		// Putting the player at x 70 wakes the enemy; over 600 frames it must reach at least 3
		// units past 100 on each side and stay within 94 to 106, so it patrols both ways.
		Pos = new Vector3(70, 7.2f, 0);
		float min = 100, max = 100;
		for (int i = 0; i < 600; i++) {
			Host.Frame();
			min = Mathf.Min(min, Level.Enemy.transform.position.x);
			max = Mathf.Max(max, Level.Enemy.transform.position.x);
		}
		Assert.False(enemy.sleep);
		Assert.InRange(max, 103, 106);
		Assert.InRange(min, 94, 97);
		// Moving the player back to x 10 makes it sleep again within 0.5 seconds.
		Pos = new Vector3(10, 7.2f, 0);
		Host.Run(0.5f);
		Assert.True(enemy.sleep);
	}

	[Fact]
	public void L9_DeathAndRespawn() {
		Level.Build();
		Host.Run(0.5f);
		// Passing x 60 sets the checkpoint; dropping to (-30, -30) then starts the kill routine.
		Pos = new Vector3(60, 7.2f, 0);
		Host.Run(0.2f);
		Assert.Equal("Checkpoint", Gc.lastCheckpoint.name);
		Pos = new Vector3(-30, -30, 0);
		Host.Run(0.3f);
		Assert.True(Gc.killroutine);
		Assert.False(Pc.canControl);
		Assert.Equal(0, Gc.GetHealth());
		Assert.NotNull(GameObject.Find("diefx(Clone)"));
		// While dying the camera zooms in below size 19.5, the fade shows after 2.5 seconds, and
		// 1.5 seconds later the player is back at x 60 with health 5 and control.
		Assert.True(Camera.main.orthographicSize < 19.5f);
		Host.Run(2.5f);
		Assert.True(Drawing("CameraFade").color.a > 0.1f);
		Host.Run(1.5f);
		Assert.False(Gc.killroutine);
		Assert.Equal(60, Pos.x, 1);
		Assert.Equal(5, Gc.GetHealth());
		Assert.True(Pc.canControl);
	}

	[Fact]
	public void L10_Goodies() {
		Level.Build();
		// Two gates are 2 wide and 15 tall, at x 20 and x 50; only the first has a bad sound.
		var gate1 = Obj("Gate1", 20, 7.5f, typeof(TriggerGoodieCheck));
		Level.Box(gate1, 2, 15, true);
		Get<TriggerGoodieCheck>(gate1).sfxBad = Clip("bad");
		var gate2 = Obj("Gate2", 50, 7.5f, typeof(TriggerGoodieCheck));
		Level.Box(gate2, 2, 15, true);
		Host.Frame();
		Assert.True(Get<LocatorHUD>(Level.Goodie).isVisible);
		// The goodie icon is at half alpha before the goodie is picked up.
		Assert.Equal(0.5f, Drawing("goodieIcon").color.a);
		Axis(1);
		Host.Run(2.5f);
		// Passing gate1 without the goodie plays "bad" and leaves the gate, and within 10 frames
		// the icon's alpha rises above 0.6.
		Assert.Contains("bad", Host.Sounds);
		Assert.True(gate1);
		Assert.Contains(Enumerable.Range(0, 10).Select(i => { Host.Frame(); return Drawing("goodieIcon").color.a; }), a => a > 0.6f);
		Host.Run(1.5f);
		// Picking up the goodie shows "-5" and sets dec to 5; three seconds later the goodie and
		// gate2 are gone and the icon is fully opaque.
		Assert.Contains("goodie", Host.Sounds);
		Assert.Equal("-5", Get<TextMesh>(GameObject.Find("scorepopup(Clone)")).text);
		Assert.Equal(5, Get<Timer>(Level.MainScript).dec, 3);
		Host.Run(3);
		Assert.False(Level.Goodie);
		Assert.False(gate2);
		Assert.Equal(1, Drawing("goodieIcon").color.a);

		Level.Build();
		// With Coin also in goodieTag and two Coin objects added, exactly one goodieIcon must
		// still be drawn, at alpha 0.5.
		Get<GoodieHUD>(Level.MainScript).goodieTag = new[] { "Goodie", "Coin" };
		Obj("Coin1", 40, 4).tag = "Coin";
		Obj("Coin2", 45, 4).tag = "Coin";
		Host.Frame();
		Assert.Equal(0.5f, Assert.Single(Host.Drawn, d => d.what == "goodieIcon").color.a);
	}

	[Fact]
	public void L11_PopUps() {
		Level.Build();
		// A pop-up trigger 4 wide at x 10 with a two-second voice clip, a hint image delayed by
		// one second, blocked input, and an inactive object to enable.
		var pop = Get<PopUpTrigger>(Level.Box(Obj("PopUp", 10, 7.5f, typeof(PopUpTrigger)), 4, 15, true).gameObject);
		pop.sfx = Clip("voice", 2);
		pop.img = Host.Texture("hint");
		pop.imgDelay = 1;
		pop.blockInput = true;
		pop.enableGameObject = Obj("Enable", 0, 0);
		pop.enableGameObject.active = false;
		Host.Run(0.3f);
		Axis(1);
		Host.Run(1.5f);
		// Inside the pop-up, control is blocked, the voice plays, the music volume dips below 0.99
		// and the camera zooms in.
		Assert.False(Pc.canControl);
		Assert.True(Gc.inPopCut);
		Assert.Contains("voice", Host.Sounds);
		Assert.True(Level.Music.audio.volume < 0.99f);
		Assert.True(Camera.main.orthographicSize < 19.9f);
		// Because of imgDelay the hint is not drawn yet, and it shows one second later.
		Assert.False(Drew("hint"));
		Host.Run(1);
		Assert.True(Drawing("hint").color.a > 0);
		Host.Run(1.5f);
		// Control returns 1.5 seconds later, and 1.2 seconds after that the trigger is used and
		// enableGameObject is active.
		Assert.True(Pc.canControl);
		Assert.False(Gc.inPopCut);
		Host.Run(1.2f);
		Assert.True(pop.used);
		Assert.True(pop.enableGameObject.active);
	}

	[Fact]
	public void L12_Cutscenes() {
		Level.Build();
		var cut = Get<CutPopUpTrigger>(Level.Box(Obj("Cut", 10, 7.5f, typeof(CutPopUpTrigger)), 4, 15, true).gameObject);
		cut.img = Host.Texture("comic");
		cut.parts = new[] { new CutParts { time = 5 }, new CutParts() };
		Axis(1);
		Host.Run(1.5f);
		Assert.True(Gc.inPopCut);
		Assert.False(Pc.canControl);
		// A cutscene pauses the timer and turns off the HUD, GoodieHUD and CustomCursor.
		Assert.True(Get<Timer>(Level.MainScript).pause);
		Assert.False(Get<HUD>(Level.Cam).enabled);
		Assert.False(Get<GoodieHUD>(Level.MainScript).enabled);
		Assert.False(Get<CustomCursor>(Level.MainScript).enabled);
		Assert.True(Camera.main.orthographicSize < 19.5f);
		Assert.True(Drew("comic"));
		// cur_part is private, so reflection reads it; it starts at 0 and is 1 two seconds later.
		var part = typeof(CutPopUpTrigger).GetField("cur_part", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.Equal(0, part.GetValue(cut));
		Host.Run(2);
		Assert.Equal(1, part.GetValue(cut));

		// A second cutscene with one part and a three-second voice gives control back within three
		// more seconds.
		Level.Build();
		cut = Get<CutPopUpTrigger>(Level.Box(Obj("Cut", 10, 7.5f, typeof(CutPopUpTrigger)), 4, 15, true).gameObject);
		cut.img = Host.Texture("comic");
		cut.sfx = Clip("cutVoice", 3);
		cut.parts = new[] { new CutParts() };
		Axis(1);
		Host.Run(1.5f);
		Assert.Contains("cutVoice", Host.Sounds);
		Assert.False(Pc.canControl);
		Host.Run(3);
		Assert.True(Pc.canControl);
		Assert.False(Gc.inPopCut);
	}

	[Fact]
	public void L13_LevelEndAndStars() {
		Level.Build();
		Host.Run(0.2f);
		// The player is put at x 135 and walks right; the loop waits for Stars with no frame
		// limit.
		Pos = new Vector3(135, 7.2f, 0);
		Axis(1);
		while (!Level.Stars.active) Host.Frame();
		Assert.True(Gc.endLevel);
		Assert.False(Pc.canControl);
		Assert.Equal("level1", PlayerPrefs.GetString("levelName"));
		var stars = Get<starsScript>(Level.Stars);
		// The stars screen shows the time with two decimals.
		Assert.Matches(@"^00:00\.\d\d$", stars.timeText.text);
		// A fast run stores three stars under "l0d0s" and sets levelsUnlocked to 2.
		Assert.Equal(3, PlayerPrefs.GetInt("l0d0s"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelsUnlocked"));
		// Stars show one per second: the first after 1.05 seconds, the second after 2.05, and the
		// third with the buttons after 3.05.
		Host.Run(1.05f);
		Assert.Equal(new[] { true, false, false }, stars.stars.Select(s => s.active));
		Host.Run(1);
		Assert.Equal(new[] { true, true, false }, stars.stars.Select(s => s.active));
		Assert.False(stars.buttons.active);
		Host.Run(1);
		Assert.True(stars.stars[2].active);
		Assert.True(stars.buttons.active);
	}

	[Fact]
	public void L14_QuitDialog() {
		Level.Build();
		Host.Run(0.2f);
		var timer = Get<Timer>(Level.MainScript);
		ClickOn("quit");
		// The quit dialog sets timeScale to 0.0001, pauses the timer and blocks control.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(timer.pause);
		Assert.False(Pc.canControl);
		Host.Frame();
		// "no" restores timeScale 1, the timer and control; the clicks are a frame apart each
		// time.
		ClickOn("no");
		Assert.Equal(1, Time.timeScale);
		Assert.False(timer.pause);
		Assert.True(Pc.canControl);
		Host.Frame();
		ClickOn("quit");
		Host.Frame();
		// "yes" also restores timeScale 1, asks for "gamemenu" and sets menustars.goInLevels.
		ClickOn("yes");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("gamemenu", Host.LevelAsked);
		Assert.True(menustars.goInLevels);
	}

	[Fact]
	public void L15_LevelProps() {
		Level.Build();
		var crate = Obj("Crate", 8, 2, typeof(Rigidbody));
		Level.Box(crate, 4, 4, false);
		var batut = Obj("Batut", 40, 1, typeof(PackedSprite), typeof(BatutScript));
		Level.Box(batut, 6, 2, true);
		Get<PackedSprite>(batut).animations = new[] { new SpriteAnim { name = "jumpon" } };
		Get<BatutScript>(batut).sfx = Clip("boing");
		Host.Run(0.3f);
		Axis(1);
		while (!Host.Sounds.Contains("pushSfx")) Host.Frame();
		Host.Run(0.3f);
		Assert.True(crate.transform.position.x > 8.5f);
		Assert.Single(Host.Sounds, "pushSfx");
		Axis(0);
		// Dropping the player from y 20 onto the trampoline at x 40 must, within 90 frames, play
		// "boing", show "jumpon" and bounce back above y 20.
		Pos = new Vector3(40, 20, 0);
		float top = 0;
		for (int i = 0; i < 90; i++) { Host.Frame(); top = Mathf.Max(top, Pos.y); }
		Assert.Contains("boing", Host.Sounds);
		Assert.Equal("jumpon", Get<PackedSprite>(batut).GetCurAnim().name);
		Assert.True(top > 20);
	}

	[Fact]
	public void L16_TrafficLight() {
		Level.Build();
		var sign = Obj("GoSign", 5, 10, typeof(Renderer), typeof(RageSpline));
		var light = Obj("Semafor", 5, 15, typeof(PackedSprite), typeof(SemaforScript));
		Get<PackedSprite>(light).animations = new[] { new SpriteAnim { name = "togreen" }, new SpriteAnim { name = "tored" } };
		var semafor = Get<SemaforScript>(light);
		semafor.go = sign;
		Host.Frame();
		// Coroutines are stopped and the timer and stan set by hand, with the sign hidden, so the
		// switch to green starts from a known state.
		semafor.StopAllCoroutines();
		semafor.timer = -0.1f;
		semafor.stan = 0;
		sign.active = false;
		Host.Run(0.6f);
		Assert.Equal("togreen", Get<PackedSprite>(light).GetCurAnim().name);
		Assert.True(sign.active);
		// The sign is half faded in after 0.6 seconds and fully opaque after 1.2.
		Assert.InRange(sign.renderer.material.color.a, 0.2f, 0.8f);
		Host.Run(0.6f);
		Assert.Equal(1, sign.renderer.material.color.a);
		Host.Run(9);
		// Nine seconds later the light turns red with the sign still shown, and 1.1 seconds after
		// that the sign is hidden.
		Assert.Equal("tored", Get<PackedSprite>(light).GetCurAnim().name);
		Assert.True(sign.active);
		Host.Run(1.1f);
		Assert.False(sign.active);
	}

	[Fact]
	public void L17_Waypoints() {
		Level.Build();
		var root = Obj("Waypoints", 0, 0, typeof(waypoints));
		var route = Get<waypoints>(root);
		route.list = new[] { Obj("wp1", 10, 5), Obj("wp2", 120, 5) };
		Host.Run(2 * Host.Step);
		// After two steps the route's current index is 1, and only wp2's locator is visible and
		// drawn.
		Assert.Equal(1, route.current);
		Assert.False(Get<LocatorHUD>(route.list[0]).isVisible);
		Assert.True(Get<LocatorHUD>(route.list[1]).isVisible);
		Assert.True(Drew("locator"));
		// With the player at x 115, near wp2 at x 120, and the camera snapped by FastPosition, the
		// route root is deactivated within 0.1 seconds.
		Pos = new Vector3(115, 7.2f, 0);
		Get<CameraScript>(Level.Cam).FastPosition();
		Host.Run(0.1f);
		Assert.False(root.active);
	}

	[Fact]
	public void L18_Shooting() {
		Level.Build();
		var shoot = Level.Player.AddComponent<PlayerShoot>();
		shoot.bulletprefab = Host.Prefab("bullet", typeof(Rigidbody));
		shoot.bulletprefab.rigidbody.useGravity = false;
		shoot.bulletprefab.tag = "PlayerBullet";
		var box = Obj("Box", 0, 30, typeof(Rigidbody), typeof(PlayerControls));
		// With the camera at x 8, a click at (1000, 384) must fire a bullet at speed 50 whose x
		// velocity is above 45.
		Level.Cam.transform.position = new Vector3(8, 12, -50);
		Host.Run(0.2f);
		Host.Click(1000, 384);
		Host.Frame();
		var bullet = GameObject.Find("bullet(Clone)");
		Assert.Equal(50, bullet.rigidbody.velocity.magnitude, 2);
		Assert.True(bullet.rigidbody.velocity.x > 45);
		// A second click at once adds no bullet; one second later a click adds one more, for two.
		Host.Click(1000, 384);
		Host.Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerBullet"));
		Host.Run(1);
		Host.Click(1000, 384);
		Host.Frame();
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("PlayerBullet").Length);
		Host.Held.Add("RightArrow");
		Host.Frame();
		// RightArrow gives the box with PlayerControls an x velocity of exactly 4 while it falls
		// faster than 5.
		Assert.Equal(4, box.rigidbody.velocity.x);
		Assert.True(box.rigidbody.velocity.y < -5);
	}

	[Fact]
	public void L19_Balloons() {
		Level.Build();
		var ctrl = Level.Player.AddComponent<BaloonControler>();
		var hook = Obj("Hook", 0, 10);
		hook.transform.parent = Level.Player.transform;
		System.Func<string, GameObject> balloon = name => {
			var b = Obj(name, 2, 20, typeof(Rigidbody), typeof(LineRenderer), typeof(BaloonPhysics));
			b.rigidbody.isKinematic = true;
			Get<BaloonPhysics>(b).hook = hook;
			b.transform.parent = Level.Player.transform;
			return b;
		};
		ctrl.B5 = balloon("B5");
		ctrl.B4 = balloon("B4");
		Host.Run(0.5f);
		// Each balloon's line ends at the hook.
		Assert.Equal(hook.transform.position, Get<LineRenderer>(ctrl.B5).GetPosition(1));
		// A hurt at health 4 frees B5: it has no parent, its LineRenderer is gone and it floats
		// above y 25, while B4 stays attached between y 19.5 and 20.
		Gc.health = 4;
		Gc.HurtPlayer();
		Host.Run(1);
		Assert.Null(ctrl.B5.transform.parent);
		Assert.False(Get<LineRenderer>(ctrl.B5));
		Assert.True(ctrl.B5.transform.position.y > 25);
		Assert.Equal(Level.Player.transform, ctrl.B4.transform.parent);
		Assert.InRange(ctrl.B4.transform.position.y, 19.5f, 20);
		// A hurt at health 0 with godmode off must log no message starting with "Exception".
		Gc.health = 0;
		Gc.godmode = false;
		Gc.HurtPlayer();
		Host.Frame();
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void L20_MovingDecoration() {
		Level.Build();
		var flower = Get<ObjZoomIfNearPlayer>(Obj("Flower", 20, 7, typeof(ObjZoomIfNearPlayer)));
		flower.sfx = Clip("flower");
		var side = Obj("Side", 5, 5, typeof(ObjSide));
		var wave = Get<ObjWave>(Obj("Wave", 5, 5, typeof(ObjWave)));
		wave.Wave = true;
		wave.waveRange = 1;
		var same = Get<PosSameY>(Obj("Same", 5, 0, typeof(PosSameY)));
		same.getfrom = Level.Goodie.transform;
		Get<SetZ>(Obj("SetZ", 0, 0, typeof(SetZ))).Z = 7;
		var parallax = Get<ParallaxMovement>(Obj("Parallax", 0, 0, typeof(ParallaxMovement)));
		parallax.amount = 0.5f;
		var orbit = Get<OrbitCam>(Obj("Orbit", 0, 0, typeof(OrbitCam)));
		orbit.target = Obj("Pivot", 0, 0).transform;
		var ding = Get<TriggerSound>(Level.Box(Obj("Ding", 30, 7, typeof(Renderer), typeof(TriggerSound)), 2, 15, true).gameObject);
		ding.sfx = Clip("ding");
		Host.Run(0.5f);
		var z = side.transform.eulerAngles.z;
		// The side object's z rotation stays within 22.5 degrees of zero.
		Assert.True(z <= 22.5f || z >= 337.5f);
		// Starting at y 5 with waveRange 1, the wave stays between y 4 and 6.
		Assert.InRange(wave.transform.position.y, 4, 6);
		// PosSameY copies the goodie's y, so the goodie is expected at y 4.
		Assert.Equal(4, same.transform.position.y);
		Assert.Equal(7, GameObject.Find("SetZ").transform.position.z);
		Assert.Equal(10, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
		var camX = Level.Cam.transform.position.x;
		var px = parallax.transform.position.x;
		Axis(1);
		Host.Run(4);
		// With amount 0.5, the parallax moves half as far as the camera: a 20-unit camera move
		// shifts it by 10.
		Assert.Equal((Level.Cam.transform.position.x - camX) * 0.5f, parallax.transform.position.x - px, 2);
		// The flower sound plays once on the way right and once more on the way back; passing the
		// trigger at x 30 plays "ding".
		Assert.Single(Host.Sounds, "flower");
		Assert.Contains("ding", Host.Sounds);
		Axis(-1);
		Host.Run(2.5f);
		Assert.Equal(2, Host.Sounds.Count(s => s == "flower"));
		var yaw = orbit.transform.eulerAngles.y;
		Host.Axes["Mouse X"] = 1;
		Host.Frame();
		// A Mouse X of 1 turns the orbit camera 5 degrees in one frame.
		Assert.Equal(5, orbit.transform.eulerAngles.y - yaw, 2);
	}

	[Fact]
	public void L21_Effects() {
		Level.Build();
		System.Func<string, System.Type, GameObject> fx = (name, type) => Obj(name, 5, 5, typeof(Renderer), type);
		var outline = fx("Outline", typeof(OutlineUVMove));
		var scroll = fx("Scroll", typeof(ScrollXOffset));
		var uv = fx("UV", typeof(SM_UVScroller));
		var rim = fx("Rim", typeof(SM_TransRimShaderFader));
		var color = fx("Color", typeof(RandomColor));
		var popup = fx("Popup", typeof(ScorePopUpScript));
		var anims = Obj("Anims", 0, 0, typeof(Animation), typeof(SM_animRandomizer));
		Get<SM_animRandomizer>(anims).animList = new[] { new AnimationClip { name = "a" }, new AnimationClip { name = "b" } };
		var speed = Obj("Speed", 0, 0, typeof(Animation), typeof(SM_animSpeedRandomizer));
		Get<Animation>(speed).clip = new AnimationClip { name = "sway" };
		var after = Obj("After", 0, 0, typeof(DestroyAfter));
		var timed = Obj("Timed", 0, 0, typeof(SM_destroyThisTimed));
		var bump = Level.Box(Obj("Bump", 8, 5, typeof(DestroyOnCollision)), 2, 20, true).gameObject;
		var fps = Get<ShowFPS>(Obj("FPS", 0, 0, typeof(GUIText), typeof(ShowFPS)));
		fps.enable = true;
		var music = Get<SoundController>(Level.Music);
		Host.Run(0.5f);
		Assert.InRange(outline.renderer.material.GetTextureOffset("_MainTex2").x, 0, 0.1f);
		// After half a second the scroll offset is half of Time.time, the UV scroller's y offset
		// is 0.25 and the rim power is -1.
		Assert.Equal(Time.time * 0.5f, scroll.renderer.material.mainTextureOffset.x, 3);
		Assert.Equal(0.25f, uv.renderer.materials[0].mainTextureOffset.y, 2);
		Assert.Equal(-1, rim.renderer.material.GetFloat("_AllPower"), 2);
		var c = color.renderer.material.color;
		// The random color's brightest channel is exactly 0.5.
		Assert.Equal(0.5f, Mathf.Max(c.r, Mathf.Max(c.g, c.b)), 3);
		Assert.True(popup.transform.position.y > 6.5f);
		Assert.Contains(Get<Animation>(anims).playing, new[] { "a", "b" });
		Assert.InRange(Get<Animation>(speed)["sway"].speed, 0.7f, 1.5f);
		// ShowFPS shows "60".
		Assert.Equal("60", fps.guiText.text);
		// After SetVolume(0) and one second of running, the music volume is between 0.3 and 0.4,
		// and the bump object is destroyed.
		music.SetVolume(0);
		Axis(1);
		Host.Run(1);
		Assert.InRange(Level.Music.audio.volume, 0.3f, 0.4f);
		Assert.False(bump);
		Host.Run(2);
		// After two more seconds the popup and DestroyAfter objects are gone, while
		// SM_destroyThisTimed's object lasts until two seconds after that.
		Assert.False(popup);
		Assert.False(after);
		Assert.True(timed);
		Host.Run(2);
		Assert.False(timed);
	}
}
