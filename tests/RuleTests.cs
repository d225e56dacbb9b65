/*
 * Checks game rules inside built levels: difficulty, health, god mode, timer, stars, goodies,
 * pop-ups, enemies, hero zones, HUD input and menu actions. Most Facts call Level.Build, add
 * objects with Obj and Level.Box, move the player through Pos and Axis or send input through Host,
 * then advance time with Host.Frame and Host.Run. Gc and Pc look up the controllers of the current
 * build, so they are read only after Level.Build. Hard sets the d pref to 1 and is called before
 * the level is built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Scene {
	static void Hard() { PlayerPrefs.SetInt("d", 1); }

	[Fact]
	public void HardDifficulty_LowersHealthAndLengthensPenalties() {
		Hard();
		Level.Build();
		var hunter = Obj("Hunter", 20, 7, typeof(CPUFlyIntoPlayer));
		Obj("Sprite", 20, 7, typeof(Renderer)).transform.parent = hunter.transform;
		var onlyHard = OnlyOnHardEnemy();
		// On hard the player gets 3 health, the hunter flies at 4.5, and the hard-only enemy still
		// exists after the first frame.
		Host.Frame();
		Assert.Equal(3, Gc.GetHealth());
		Assert.Equal(4.5f, Get<CPUFlyIntoPlayer>(hunter).speed);
		Assert.True(onlyHard);
		Gc.HurtPlayer();
		// After a hit, god mode and slow-down still hold at 6.5 s, and god mode is gone by 7.1 s.
		Host.Run(6.5f);
		Assert.True(Gc.godmode);
		Assert.True(Pc.movement.slowDown);
		Host.Run(0.6f);
		Assert.False(Gc.godmode);
		Get<AutoGoRight>(Obj("Auto", 0, 0, typeof(AutoGoRight))).speed = 2;
		// AutoGoRight at speed 2 takes control away and forces speed 3 on hard.
		Host.Frame();
		Assert.False(Pc.canControl);
		Assert.Equal(3, Pc.movement.forceSpeed);
		Gc.StartCoroutine(Gc.KillPlayer());
		Host.Run(4.1f);
		// After the 4.1 s death sequence, health reads 3 on hard.
		Assert.Equal(3, Gc.GetHealth());

		PlayerPrefs.SetInt("d", 0);
		Level.Build();
		var easyOnly = OnlyOnHardEnemy();
		Host.Frame();
		// With d back at 0, the rebuilt level has destroyed the hard-only enemy, which Unity's
		// destroyed-object check reports as false, and health is 5.
		Assert.False(easyOnly);
		Assert.Equal(5, Gc.GetHealth());
	}

	static GameObject OnlyOnHardEnemy() {
		var enemy = Obj("OnlyHard", 10, 2, typeof(CharacterController), typeof(PlayerController), typeof(CPUSteering));
		Get<PlayerController>(enemy).CPUControl = true;
		Get<CPUSteering>(enemy).onlyOnHard = true;
		return enemy;
	}

	[Fact]
	public void HealthAndGodMode_Limits() {
		Level.Build();
		Host.Frame();
		Gc.AddHealth(3);
		// Adding 3 to full health stays capped at 5.
		Assert.Equal(5, Gc.GetHealth());
		Gc.GodOn();
		// God mode from GodOn ends between 12.9 s and 13.1 s.
		Host.Run(12.9f);
		Assert.True(Gc.godmode);
		Host.Run(0.2f);
		Assert.False(Gc.godmode);
		Gc.reloadOnDie = true;
		Gc.StartCoroutine(Gc.KillPlayer());
		Host.Run(4.1f);
		// With reloadOnDie set, death requests build index 1, the level the Scene constructor
		// marks as loaded.
		Assert.Equal("#1", Host.LevelAsked);
	}

	[Fact]
	public void Timer_FormatsAndClampsBelowZero() {
		Level.Build();
		Host.Frame();
		var timer = Get<Timer>(Level.MainScript);
		timer.RunTimer();
		timer.AddTime(75.437f);
		Host.Frame();
		timer.EndTimer();
		// After 75.437 s are added and the timer ends, the end text has two decimals and matches
		// ProcessEndTimer. One frame later the running text shows a single decimal.
		Assert.Equal("01:15.45", timer.curStrTime);
		Assert.Equal("01:15.45", timer.ProcessEndTimer());
		Host.Frame();
		Assert.Equal("01:15.4", timer.curStrTime);
		timer.DecTimer(100);
		Host.Frame();
		// Taking off 100 s clamps the time at 0 rather than going below it.
		Assert.Equal(0, timer.curTime);
		Assert.Equal("00:00.0", timer.curStrTime);
	}

	// Level column 2 (build index 3) gives 3 stars under 52 s easy and 30 s hard, 2 under 57 and 34.
	static int StarsFor(float seconds, int best, bool hard) {
		if (hard) Hard();
		Level.Build();
		Application.loadedLevel = 3;
		// The stored best is written before the first frame, and unlocking must still read 6 once
		// the level ends.
		PlayerPrefs.SetInt("l2d" + (hard ? 1 : 0) + "s", best);
		PlayerPrefs.SetInt("levelsUnlocked", 6);
		Host.Frame();
		var timer = Get<Timer>(Level.MainScript);
		// endTime is set from startTime so the run lasts exactly the given seconds when EndRoutine
		// scores it.
		timer.endTime = timer.startTime + seconds;
		Host.Frame();
		Get<EndLevelTrigger>(Level.End).EndRoutine();
		Host.Frame();
		Assert.Equal(6, PlayerPrefs.GetInt("levelsUnlocked"));
		return Get<starsScript>(Level.Stars).starts;
	}

	[Fact]
	public void Stars_ThresholdsByDifficultyAndBestKept() {
		// 55 s easy lies between 52 and 57, so 2 stars and a saved best of 2; 51 gives 3; 57 is
		// not under 57, so 1. On hard, 55 s gives 1 star while the stored 3 is kept, and 33 s,
		// under 34, gives 2.
		Assert.Equal(2, StarsFor(55, 0, false));
		Assert.Equal(2, PlayerPrefs.GetInt("l2d0s"));
		Assert.Equal(3, StarsFor(51, 0, false));
		Assert.Equal(1, StarsFor(57, 0, false));
		Assert.Equal(1, StarsFor(55, 3, true));
		Assert.Equal(3, PlayerPrefs.GetInt("l2d1s"));
		Assert.Equal(2, StarsFor(33, 0, true));
	}

	[Fact]
	public void Goodies_DownArrowForcedHeroAndDontKill() {
		Level.Build();
		Get<HUD>(Level.Cam).showDownArrow = true;
		var goodie = Get<GoodieScript>(Level.Goodie);
		goodie.ReqDownArrow = true;
		goodie.DontKill = true;
		goodie.AddGOD = true;
		goodie.AddHealth = 1;
		goodie.sfx = new AudioClip[0];
		goodie.forceHero = 3;
		// The goodie needs the down arrow, stays after use, grants god mode and 1 health, has no
		// sounds, and may only be taken by forced hero 3.
		goodie.canOnlyForcedHero = true;
		Pos = new Vector3(30, 7.2f, 0);
		Host.Run(0.5f);
		Assert.True(goodie.CanTake);
		Gc.ChangePlayer(3, false, true);
		Host.Run(0.5f);
		// CanTake is true both before and after the switch to hero 3; only the down-arrow touch
		// takes it.
		Assert.True(goodie.CanTake);
		TouchOn("down");
		Host.Frame();
		Assert.False(goodie.CanTake);
		Assert.True(Level.Goodie);
		Assert.True(Gc.godmode);
		// Health stays at the maximum of 5, and the goodie is still there 2 s later.
		Assert.Equal(5, Gc.GetHealth());
		Assert.DoesNotContain("goodie", Host.Sounds);
		Host.Run(2);
		Assert.True(Level.Goodie);
	}

	[Fact]
	public void Goodies_TakingTheForcedHerosGoodieSwitchesHero() {
		Level.Build();
		Get<GoodieScript>(Level.Goodie).forceHero = 4;
		Pos = new Vector3(30, 7.2f, 0);
		Host.Run(0.5f);
		// Reaching a goodie with forceHero 4 makes hero 4 active and able to push special objects.
		Assert.Equal(4, Gc.GetActivePlayer());
		Assert.True(Get<CharacterPusher>(Level.Player).canPushSpecial);
	}

	static PopUpTrigger PopUp() {
		// A 4 by 15 box at x = 0, which the move to x = 50 below leaves.
		var pop = Get<PopUpTrigger>(Level.Box(Obj("PopUp", 0, 7.5f, typeof(PopUpTrigger)), 4, 15, true).gameObject);
		pop.img = Host.Texture("hint");
		pop.blockInput = true;
		return pop;
	}

	[Fact]
	public void PopUps_ClosedByEscapeTouchHeroChangeOrLeaving() {
		foreach (var close in new System.Action[] {
			() => Host.Held.Add("Escape"),
			() => Host.Touches.Add(Finger(500, 500)),
			() => Gc.ChangePlayer(2, false, true),
			() => Pos = new Vector3(50, 7.2f, 0) }) {
			// Each close runs on a freshly built level. The open pop-up takes control away, and
			// 1.5 s after closing it is used and control is back.
			Level.Build();
			var pop = PopUp();
			Host.Run(0.5f);
			Assert.False(Pc.canControl);
			close();
			Host.Run(1.5f);
			Assert.True(pop.used);
			Assert.True(Pc.canControl);
		}
		Level.Build();
		var low = PopUp();
		Host.Run(0.5f);
		// A touch low on the screen at y = 100 does not close it, while one at y = 500 does.
		Host.Touches.Add(Finger(500, 100));
		Host.Run(1.5f);
		Assert.False(low.used);
	}

	[Fact]
	public void PopUps_WithNothingToShowCloseAtOnce() {
		Level.Build();
		var pop = PopUp();
		pop.img = null;
		pop.heroChange = false;
		// With no image and no hero change, the pop-up is used at once, hero changing stays off
		// and control is kept.
		Host.Run(0.5f);
		Assert.True(pop.used);
		Assert.False(Gc.canChangeHero);
		Assert.True(Pc.canControl);
	}

	[Fact]
	public void Enemies_SurvivingHitRunsCPUHurt() {
		Level.Build();
		Level.Enemy.transform.position = new Vector3(20, 1.5f, 0);
		// Steering is off so the enemy stays at x = 20 while the player falls onto it from y = 18.
		Get<CPUSteering>(Level.Enemy).enabled = false;
		var stuff = Level.Enemy.GetComponentsInChildren<CPUStuff>()[0];
		stuff.health = 2;
		var sprite = Level.Enemy.transform.Find("Sprite").gameObject;
		Host.Run(0.5f);
		Pos = new Vector3(20, 18, 0);
		while (stuff.health == 2) Host.Frame();
		// The hit leaves the sprite at half alpha, a 50 score popup, 5 in the timer's dec and the
		// player bouncing up. After 0.3 s the sprite is opaque, the enemy remains and no god mode
		// was given.
		Assert.Equal(0.5f, sprite.renderer.material.color.a);
		Assert.Equal("50", Get<TextMesh>(GameObject.Find("scorepopup(Clone)")).text);
		Assert.Equal(5, Get<Timer>(Level.MainScript).dec, 3);
		Assert.True(Pc.movement.verticalSpeed > 0);
		Host.Run(0.3f);
		Assert.Equal(1, sprite.renderer.material.color.a);
		Assert.True(Level.Enemy);
		Assert.False(Gc.godmode);
	}

	[Fact]
	public void Enemies_FallDownWakesNearAndFadesOnGround() {
		Level.Build();
		// The level's own enemy is moved away to x = 90.
		Level.Enemy.transform.position = new Vector3(90, 1.5f, 0);
		var rock = Obj("Rock", 20, 20, typeof(Rigidbody), typeof(CPUFallDown));
		Level.Box(rock, 2, 2, false);
		Obj("Sprite", 20, 20, typeof(Renderer)).transform.parent = rock.transform;
		Level.Box(Obj("Floor", 20, 5), 10, 2, false).tag = "Ground";
		Host.Run(1);
		Assert.Equal(20, rock.transform.position.y, 1);
		Pos = new Vector3(19.5f, 7.2f, 0);
		// The rock holds at y = 20 until the player is at 19.5, falls below 8 onto the Ground
		// floor, and is destroyed 1.5 s later.
		Host.Run(1.5f);
		Assert.True(rock.transform.position.y < 8);
		Host.Run(1.5f);
		Assert.False(rock);
	}

	[Fact]
	public void Roll_EndedByReversingJumpingOrPopUp() {
		foreach (var end in new System.Action[] {
			() => Axis(-1),
			() => Host.Held.Add("Jump"),
			() => Level.Player.SendMessage("PopUpEnter") }) {
			Level.Build();
			Host.Frame();
			Gc.ChangePlayer(3, false, true);
			// As hero 3, one frame of right input and then release starts the roll checked below.
			Axis(1);
			Host.Frame();
			Axis(0);
			Host.Run(0.2f);
			var roll = Get<PlayerRoll>(Level.Player);
			Assert.True(roll.doroll);
			end();
			Host.Frame();
			// The roll under way is over: none runs, or a new one has just begun.
			Assert.True(!roll.doroll || roll.dorolltimer > 0.95f);
		}
	}

	[Fact]
	public void ForceKey_DuckZoneAndHeroZone() {
		Level.Build();
		// The duck zone spans x 8–12, and the hero zone spans x 24–26.
		var duck = Get<ForceKey>(Level.Box(Obj("Duck", 10, 7.5f, typeof(ForceKey)), 4, 15, true).gameObject);
		duck.forceDuck = true;
		Get<ForceKey>(Level.Box(Obj("Hero", 25, 7.5f, typeof(ForceKey)), 2, 15, true).gameObject).forceHero = 1;
		var cc = Get<CharacterController>(Level.Player);
		Host.Frame();
		Gc.ChangePlayer(1, false, true);
		// Full height is read as hero 1, then the walk starts as hero 0.
		var full = cc.height;
		Gc.ChangePlayer(0, false, true);
		Axis(1);
		while (Pos.x < 10) Host.Frame();
		// At x 10 hero 0 has the force button held; by 16, out of the zone, it is released.
		Assert.True(Pc.input.ForceButton);
		Assert.Equal(0, Gc.GetActivePlayer());
		while (Pos.x < 16) Host.Frame();
		Assert.False(Pc.input.ForceButton);
		while (Pos.x < 25) Host.Frame();
		// Crossing x 25 makes hero 1 active, and walking back into the duck zone shrinks the
		// controller to 0.6 of hero 1's full height.
		Assert.Equal(1, Gc.GetActivePlayer());
		Axis(-1);
		while (Pos.x > 11) Host.Frame();
		Assert.Equal(full * 0.6f, cc.height, 3);
	}

	[Fact]
	public void Pusher_MovableObjNeedsSpecialHero() {
		Level.Build();
		var crate = Obj("Crate", 8, 2, typeof(Rigidbody));
		crate.tag = "MovableObj";
		Level.Box(crate, 4, 4, false);
		Axis(1);
		Host.Run(1.5f);
		// Hero 0 leaves the MovableObj crate at x 8 after 1.5 s of pushing, while hero 4 moves it
		// past 8.5 within 0.5 s.
		Assert.Equal(8, crate.transform.position.x, 3);
		Gc.ChangePlayer(4, false, true);
		Host.Run(0.5f);
		Assert.True(crate.transform.position.x > 8.5f);
	}

	[Fact]
	public void Gates_EscapeInsideGivesControlBack() {
		Level.Build();
		var gate = Obj("Gate", 8, 7.5f, typeof(TriggerGoodieCheck));
		Level.Box(gate, 6, 15, true);
		Get<TriggerGoodieCheck>(gate).sfxGood = Clip("good", 2);
		Level.Goodie.tag = "Untagged";
		Axis(1);
		Host.Run(1);
		// Walking into the gate takes control away, and Escape gives it back at once; the gate is
		// gone 2 s later.
		Assert.False(Pc.canControl);
		Host.Held.Add("Escape");
		Host.Frame();
		Assert.True(Pc.canControl);
		Host.Run(2);
		Assert.False(gate);
	}

	[Fact]
	public void Waypoints_HiddenUntilAllGoodies() {
		Level.Build();
		var route = Get<waypoints>(Obj("Waypoints", 0, 0, typeof(waypoints)));
		route.list = new[] { Obj("wp1", 10, 5) };
		route.showOnlyWhenHaveGoodies = true;
		Host.Run(0.5f);
		// The locator stays hidden and the route active while the goodie exists. Once it is
		// destroyed, the route object is deactivated within 1.1 s.
		Assert.False(Get<LocatorHUD>(route.list[0]).isVisible);
		Assert.True(route.gameObject.active);
		Object.Destroy(Level.Goodie);
		Host.Run(1.1f);
		Assert.False(route.gameObject.active);
	}

	[Fact]
	public void Footsteps_EmptyWoodStepsAreSkipped() {
		Level.Build();
		// Walking on Wood-tagged planks must play no step sound and log no exception.
		Level.Box(Obj("Planks", 20, 0.5f), 20, 1, false).tag = "Wood";
		Host.Run(0.5f);
		Pos = new Vector3(20, 8.7f, 0);
		Axis(1);
		Host.Run(1);
		Assert.Equal("Wood", Pc.GetGroundTag());
		Assert.DoesNotContain("step", Host.Sounds);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void Hud_FlyingSetupLeftArrowReadsAsDown() {
		Level.Build();
		Get<HUD>(Level.Cam).flyingSetup = true;
		Host.Frame();
		TouchOn("left");
		Host.Frame();
		// With flyingSetup on, the left arrow sets DownButton and still gives −1 horizontal input.
		Assert.True(Pc.touch.DownButton);
		Assert.Equal(-1, Pc.touch.HorizontalInput);
	}

	[Fact]
	public void MenuActions_PanelsRestartContinueMenuAndExit() {
		var cam = Obj("Main Camera", 0, 0, typeof(Camera), typeof(GUILayer), typeof(CameraFade));
		cam.tag = "MainCamera";
		var action = Get<GUIAction>(Obj("Button", 0.5f, 0.5f, typeof(GUITexture), typeof(GUIAction)));
		action.newgame = action.exit = action.loadgamemenu = action.goInLevels = true;
		action.wlacz = Obj("On", 0, 0);
		action.wlacz.active = false;
		action.wylacz = Obj("Off", 0, 0);
		// One click turns wlacz on and wylacz off, logs Application.Quit, requests gamemenu and
		// sets the static menustars.goInLevels.
		Host.Click(512, 384);
		Host.Run(1.1f);
		Assert.True(action.wlacz.active);
		Assert.False(action.wylacz.active);
		Assert.Contains("Application.Quit", Host.Log);
		Assert.Equal("gamemenu", Host.LevelAsked);
		Assert.True(menustars.goInLevels);
		Host.NewScene();
		// The static flag carries into the next scene, where GoInLevels shows its panel and clears
		// the flag.
		var go = Get<GoInLevels>(Obj("Go", 0, 0, typeof(GoInLevels)));
		go.wlacz = Obj("Levels", 0, 0);
		go.wlacz.active = false;
		Host.Frame();
		Assert.True(go.wlacz.active);
		Assert.False(menustars.goInLevels);

		// rest reloads the current level name, level4, while kont loads the name saved under
		// levelName, level6.
		foreach (var kont in new[] { false, true }) {
			Host.NewScene();
			cam = Obj("Main Camera", 0, 0, typeof(Camera), typeof(GUILayer), typeof(CameraFade));
			cam.tag = "MainCamera";
			action = Get<GUIAction>(Obj("Button", 0.5f, 0.5f, typeof(GUITexture), typeof(GUIAction)));
			action.rest = !kont;
			action.kont = kont;
			Application.loadedLevelName = "level4";
			PlayerPrefs.SetString("levelName", "level6");
			Host.Click(512, 384);
			Host.Run(1.1f);
			Assert.Equal(kont ? "level6" : "level4", Host.LevelAsked);
		}
	}
}
