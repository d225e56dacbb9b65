/*
 * Drives the menu-side scripts through simulated frames and checks what they draw, play, save and
 * request to load. Each Fact builds its objects with Obj and Button, fills the public fields the
 * scripts read, and advances time with Host.Frame or Host.Run. It then asserts on Host.Drawn,
 * Host.Sounds, Host.LevelAsked, PlayerPrefs and object state. Host.NewScene starts a new case
 * inside one Fact. Button and LevelSelect place GUITexture buttons in viewport units, and Click
 * turns those units into pixel clicks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Scene {
	static GameObject MenuCamera() {
		// The fade assertions in M1 and M5 look for what CameraFade draws, so every scene that
		// checks fading starts with this camera.
		var cam = Obj("Main Camera", 0, 0, typeof(Camera), typeof(GUILayer), typeof(CameraFade));
		cam.tag = "MainCamera";
		return cam;
	}

	// A GUITexture button: x, y in viewport units, a tenth of the screen wide.
	static GameObject Button(string name, float x, float y, params System.Type[] components) {
		// GUITexture is appended after the caller's types, so callers list only the behaviour
		// scripts. The 0.1 scale is the base size that M5 expects to grow to 0.11 on hover and
		// return to afterwards.
		var b = Obj(name, x, y, components.Concat(new[] { typeof(GUITexture) }).ToArray());
		b.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		return b;
	}

	static void Click(GameObject button) {
		var p = button.transform.position;
		// Positions are viewport fractions, so a button at (0.5, 0.5) on the default 1024×768
		// screen is clicked at pixel (512, 384). The frame after the click lets the scripts react
		// before the caller asserts.
		Host.Click(p.x * Screen.width, p.y * Screen.height);
		Host.Frame();
	}

	/// <summary>
	/// Reflection reaches the numbered public fields s1…s5 and tex1…tex5 by name. A misspelled name
	/// makes GetField return null, and the call then throws.
	/// </summary>
	static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

	[Fact]
	public void M1_Intro() {
		MenuCamera();
		var intro = Get<GameIntro>(Obj("Intro", 0, 0, typeof(GameIntro)));
		intro.tex1 = Host.Texture("pic1");
		intro.tex2 = Host.Texture("pic2");
		// On the first frame the fade is nearly opaque, and on the second the first picture is
		// drawn. 4.1 s later the second picture is up but no level has been asked for; after 4 s
		// more the menu level is requested.
		Host.Frame();
		Assert.True(Drawing("CameraFade").color.a > 0.9f);
		Host.Frame();
		Assert.True(Drew("pic1"));
		Host.Run(4.1f);
		Assert.True(Drew("pic2"));
		Assert.Null(Host.LevelAsked);
		Host.Run(4);
		Assert.Equal("gamemenu", Host.LevelAsked);

		Host.NewScene();
		MenuCamera();
		Obj("Movie", 0, 0, typeof(MovieScript));
		// The movie scene asks for the story level on its very first frame.
		Host.Frame();
		Assert.Equal("story", Host.LevelAsked);

		Host.NewScene();
		MenuCamera();
		Obj("Menu", 0, 0, typeof(GameMenu));
		Host.Frame();
		Assert.True(Drawing("CameraFade").color.a > 0.9f);
		// The menu starts under a nearly opaque fade, and the fade is no longer drawn after 3.1 s.
		Host.Run(3.1f);
		Assert.False(Drew("CameraFade"));
	}

	static GameStory Story() {
		MenuCamera();
		var story = Get<GameStory>(Obj("Story", 0, 0, typeof(GameStory)));
		// One slot per screen, so alpha[0] and alpha[1] can be checked in M2.
		story.alpha = new float[5];
		for (int i = 1; i <= 5; i++) {
			// Every screen gets a 1 s clip and its own texture, named s1…s5 and t1…t5 so
			// Host.Sounds can be matched.
			Set(story, "s" + i, Clip("s" + i, 1));
			Set(story, "tex" + i, Host.Texture("t" + i));
		}
		return story;
	}

	[Fact]
	public void M2_Story() {
		var story = Story();
		// Half a second in, only the first clip has played and the first screen is about half
		// faded. By 1.3 s the second screen is current while the first is not fully opaque.
		Host.Run(0.5f);
		Assert.Equal(new[] { "s1" }, Host.Sounds);
		Assert.InRange(story.alpha[0], 0.4f, 0.6f);
		Host.Run(0.8f);
		Assert.Equal(2, story.scr_no);
		Assert.True(story.alpha[1] > 0 && story.alpha[0] < 1);
		// By 5.3 s all five clips have played, yet no level is requested; level0 is requested
		// within the next 2 s.
		Host.Run(4);
		Assert.Equal(new[] { "s1", "s2", "s3", "s4", "s5" }, Host.Sounds);
		Assert.Null(Host.LevelAsked);
		Host.Run(2);
		Assert.Equal("level0", Host.LevelAsked);

		Host.NewScene();
		Story();
		// Holding Escape skips the story on the very frame it is seen.
		Host.Held.Add("Escape");
		Host.Frame();
		Assert.Equal("level0", Host.LevelAsked);

		Host.NewScene();
		Story();
		// A touch also skips, but not in the frame it lands: level0 is requested within 1.1 s
		// after.
		Host.Touches.Add(Finger(100, 100));
		Host.Frame();
		Assert.Null(Host.LevelAsked);
		Host.Run(1.1f);
		Assert.Equal("level0", Host.LevelAsked);
	}

	static GameOutro Outro() {
		MenuCamera();
		var outro = Get<GameOutro>(Obj("Outro", 0, 0, typeof(GameOutro)));
		for (int i = 1; i <= 4; i++) {
			Set(outro, "s" + i, Clip("s" + i, 1));
			Set(outro, "tex" + i, Host.Texture("t" + i));
		}
		// The outro is expected to reset this saved value to 0, whether it runs to the end or is
		// skipped.
		PlayerPrefs.SetInt("level", 5);
		return outro;
	}

	[Fact]
	public void M3_Outro() {
		Outro();
		Host.Frame();
		Assert.True(Drew("t1"));
		// t1 shows on the first frame and t4 by 3.5 s, with all four clips played; 2.6 s later the
		// menu is requested.
		Host.Run(3.5f);
		Assert.True(Drew("t4"));
		Assert.Equal(new[] { "s1", "s2", "s3", "s4" }, Host.Sounds);
		Host.Run(2.6f);
		Assert.Equal("gamemenu", Host.LevelAsked);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));

		Host.NewScene();
		Outro();
		Host.Frame();
		// Escape held on the second frame ends the outro at once.
		Host.Held.Add("Escape");
		Host.Frame();
		Assert.Equal("gamemenu", Host.LevelAsked);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void M4_Credits() {
		// Under Polish the credits take the pl texture and the logo gets none. The English case
		// below gives the logo the eng texture instead.
		Application.systemLanguage = SystemLanguage.Polish;
		var credits = Get<Credits>(Obj("Credits", 0.5f, 0, typeof(GUITexture), typeof(Credits)));
		credits.pl = Host.Texture("pl");
		var logo = Get<MenuLogo>(Obj("Logo", 0.5f, 0.8f, typeof(GUITexture), typeof(MenuLogo)));
		logo.eng = Host.Texture("eng");
		Host.Run(1);
		Assert.Equal("pl", credits.guiTexture.texture.name);
		Assert.Null(logo.guiTexture.texture);
		// One second of scrolling puts pos at 0.01 with the credits below the screen. A touch
		// moving 100 px up over 0.1 s raises pos by another 0.01 in a single frame.
		Assert.Equal(0.01f, credits.pos, 3);
		Assert.True(credits.transform.position.y < -0.5f);
		Host.Touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, 100), deltaTime = 0.1f });
		Host.Frame();
		Assert.Equal(0.02f, credits.pos, 3);

		Host.NewScene();
		Application.systemLanguage = SystemLanguage.English;
		logo = Get<MenuLogo>(Obj("Logo", 0.5f, 0.8f, typeof(GUITexture), typeof(MenuLogo)));
		logo.eng = Host.Texture("eng");
		Host.Frame();
		Assert.Equal("eng", logo.guiTexture.texture.name);
	}

	[Fact]
	public void M5_MenuButtons() {
		MenuCamera();
		var play = Button("Play", 0.5f, 0.5f, typeof(GUIAction), typeof(GUIHover));
		Get<GUIAction>(play).loadLevel = true;
		Get<GUIAction>(play).loadName = "level2";
		Get<GUIHover>(play).sfx = Clip("click");
		// (512, 384) is the middle of the Play button, so hovering for 0.1 s grows its scale from
		// 0.1 to 0.11.
		Host.MousePosition = new Vector3(512, 384, 0);
		Host.Run(0.1f);
		Assert.Equal(0.11f, play.transform.localScale.x, 3);
		// A click plays the hover clip and starts the fade, and the level is only requested once
		// about 1.1 s have passed.
		Click(play);
		Assert.Contains("click", Host.Sounds);
		Assert.True(Drew("CameraFade"));
		Assert.Null(Host.LevelAsked);
		Host.Run(1.1f);
		Assert.Equal("level2", Host.LevelAsked);
		// After the first load, a second click on the same button requests no level again.
		Host.LevelAsked = null;
		Click(play);
		Host.Run(1.1f);
		Assert.Null(Host.LevelAsked);
		Host.MousePosition = Vector3.zero;
		Host.Frame();
		Assert.Equal(0.1f, play.transform.localScale.x, 3);

		Host.NewScene();
		// With TouchTest on the camera, a touch ending over the button acts like a click and loads
		// the credits level.
		MenuCamera().AddComponent<TouchTest>();
		var credits = Button("Credits", 0.5f, 0.5f, typeof(GUIAction));
		Get<GUIAction>(credits).loadcredits = true;
		Host.Touches.Add(Finger(512, 384, TouchPhase.Ended));
		Host.Run(1.1f);
		Assert.Equal("credits", Host.LevelAsked);
	}

	[Fact]
	public void M6_Settings() {
		MenuCamera();
		var music = Obj("Music", 0, 0, typeof(AudioSource));
		var init = Get<SoundInit>(Obj("_SoundInit", 0, 0, typeof(SoundInit)));
		// Six icons in order: the starting state shows icon0, icon4 and icon2, and the switched
		// states turn up as icon1, icon5 and icon3.
		init.icons = Enumerable.Range(0, 6).Select(i => (Texture)Host.Texture("icon" + i)).ToArray();
		init.icon = Get<GUITexture>(Obj("Icon", 0, 0, typeof(GUITexture)));
		init.iconMusic = Get<GUITexture>(Obj("IconMusic", 0, 0, typeof(GUITexture)));
		init.iconDiff = Get<GUITexture>(Obj("IconDiff", 0, 0, typeof(GUITexture)));
		var diff = Button("Diff", 0.2f, 0.5f, typeof(GUIAction));
		Get<GUIAction>(diff).diff = true;
		var sound = Button("Sound", 0.4f, 0.5f, typeof(GUIAction));
		Get<GUIAction>(sound).soundOff = true;
		var musicOff = Button("MusicOff", 0.6f, 0.5f, typeof(GUIAction));
		Get<GUIAction>(musicOff).musicOff = true;
		var settings = Button("Settings", 0.8f, 0.5f, typeof(GUIAction));
		Get<GUIAction>(settings).soundSettings = true;
		Get<GUIAction>(settings).obj = Obj("Panel", 0, 0);
		Host.Frame();
		Assert.Equal(new[] { "icon0", "icon4", "icon2" }, new[] { init.icon, init.iconMusic, init.iconDiff }.Select(i => i.texture.name));
		Assert.Equal(100, music.audio.volume);
		// Each click flips the d pref between 0 and 1, and icon3 shows while it is 1.
		Click(diff);
		Assert.Equal(1, PlayerPrefs.GetInt("d"));
		Assert.Equal("icon3", init.iconDiff.texture.name);
		Click(diff);
		Assert.Equal(0, PlayerPrefs.GetInt("d"));
		// Sound off writes 0 to the volume pref and to the listener. Music off writes 0 to the
		// music pref and silences the Music object.
		Click(sound);
		Assert.Equal(0, PlayerPrefs.GetInt("volume"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("icon1", init.icon.texture.name);
		Click(musicOff);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, music.audio.volume);
		Assert.Equal("icon5", init.iconMusic.texture.name);
		// The first click hides the obj panel and the second shows it again.
		Click(settings);
		Assert.False(Get<GUIAction>(settings).obj.active);
		Click(settings);
		Assert.True(Get<GUIAction>(settings).obj.active);
	}

	// The level select panel: eight pictures with their buttons, three stars a level.
	static menustars LevelSelect() {
		MenuCamera();
		var panel = Obj("Levels", 0, 0);
		// The panel starts inactive; tests set prefs first and then switch it on.
		panel.active = false;
		var ms = panel.AddComponent<menustars>();
		for (int i = 0; i < 8; i++) {
			// Level buttons sit at x = 0.1 … 0.8 along the middle row. Each starts with its plain
			// texture, with a locked and an unlocked picture the panel can swap in.
			ms.pic[i] = Get<GUITexture>(Button("Level" + i, 0.1f * (i + 1), 0.5f, typeof(GUIAction)));
			ms.pic[i].texture = Host.Texture("level" + i);
			ms.lockedPic[i] = Host.Texture("locked" + i);
			ms.unlockecPic[i] = Host.Texture("unlocked" + i);
			for (int k = 0; k < 3; k++) ms.lvl[i].star[k] = Obj("Star" + i + k, 0, 0);
		}
		return ms;
	}

	[Fact]
	public void M7_LevelSelect() {
		// Best stars live under l<level>d<difficulty>s. Here levels 0 and 1 have 2 and 3 stars on
		// easy, level 0 has 1 star on hard, and 2 levels are unlocked.
		PlayerPrefs.SetInt("levelsUnlocked", 2);
		PlayerPrefs.SetInt("l0d0s", 2);
		PlayerPrefs.SetInt("l1d0s", 3);
		PlayerPrefs.SetInt("l0d1s", 1);
		var ms = LevelSelect();
		Host.Frame();
		ms.gameObject.active = true;
		// With 2 unlocked, pictures 0–2 keep their textures and stay clickable, while 3–7 show
		// locked pictures with GUIAction disabled. Stars read 2, 3 and 0 for levels 0–2.
		Assert.Equal(new[] { "level0", "level1", "level2", "locked3", "locked4", "locked5", "locked6", "locked7" }, ms.pic.Select(p => p.texture.name));
		Assert.Equal(new[] { true, true, true, false, false, false, false, false }, ms.pic.Select(p => Get<GUIAction>(p.gameObject).enabled));
		Assert.Equal(new[] { true, true, false, true, true, true, false, false, false }, ms.lvl.Take(3).SelectMany(l => l.star).Select(s => s.active));
		// Switching the panel off and on with d at 1 shows level 0's hard score of one star.
		PlayerPrefs.SetInt("d", 1);
		ms.gameObject.active = false;
		ms.gameObject.active = true;
		Assert.Equal(new[] { true, false, false }, ms.lvl[0].star.Select(s => s.active));

		Host.NewScene();
		PlayerPrefs.SetInt("_sterring", 1);
		Obj("Addon", 0, 0, typeof(addonSettings));
		Host.Frame();
		// Clicking the drawn "3" entry requests level3 and resets _sterring from 1 to 0.
		ClickOn("3");
		Assert.Equal("level3", Host.LevelAsked);
		Assert.Equal(0, PlayerPrefs.GetInt("_sterring"));
	}

	[Fact]
	public void M8_Purchases() {
		// Even with 7 unlocked, level 3 keeps its plain picture before any purchase is known.
		PlayerPrefs.SetInt("levelsUnlocked", 7);
		var ms = LevelSelect();
		ms.gameObject.active = true;
		var iap = Get<IAP>(Obj("IAP", 0, 0, typeof(IAP)));
		var cart = Button("Cart", 0.5f, 0.2f, typeof(GUIAction));
		Get<GUIAction>(cart).cart = true;
		var paid = Button("Paid", 0.5f, 0.8f, typeof(GUIAction));
		Get<GUIAction>(paid).loadLevel = Get<GUIAction>(paid).checkIAP1 = true;
		Get<GUIAction>(paid).loadName = "level5";
		Host.Frame();
		// Cart with nothing bought only logs that there is no purchase to restore. The paid
		// button, guarded by checkIAP1, then loads nothing.
		Click(cart);
		Assert.Contains("IAP: no purchase to restore", Host.Log);
		Assert.Equal("level3", ms.pic[3].texture.name);
		Click(paid);
		Host.Run(1.1f);
		Assert.Null(Host.LevelAsked);
		iap.purchased = true;
		// Once purchased, Cart swaps pictures 3–7 to their unlocked textures and leaves level 2 as
		// it was.
		Click(cart);
		Assert.Equal(new[] { "level2", "unlocked3", "unlocked4", "unlocked5", "unlocked6", "unlocked7" }, ms.pic.Skip(2).Select(p => p.texture.name));
	}

	[Fact]
	public void M9_ScreenFit() {
		Screen.width = 1920;
		Screen.height = 1080;
		Screen.showCursor = false;
		var aspect = Obj("Aspect", 0, 0, typeof(GUIAspect));
		Get<GUIAspect>(aspect).orgsize = new Vector2(1280, 720);
		var border = Obj("Border", 0, 0, typeof(GUIBorderFix));
		Get<GUIBorderFix>(border).pos = 0.5f;
		var ratio = Obj("Ratio", 0, 0, typeof(GUIRatioFix));
		var fullX = Obj("FullX", 0, 0, typeof(GUIRatioFix));
		Get<GUIRatioFix>(fullX).fullX = true;
		var fit = Obj("Fit", 0, 0, typeof(GUITexture), typeof(GUIAspectCS));
		fit.guiTexture.texture = new Texture2D(1024, 768);
		Obj("Cursor", 0, 0, typeof(CustomCursor));
		// On 1920×1080, the expected values are: 1920/1280 = 1.5 against the 1280×720 original;
		// 0.75 and 4/3 as (4/3)/(16/9) and its inverse; and a 1024×768 texture at 1080 px tall
		// being 1440 wide, centred at (1920 − 1440)/2 = 240.
		Host.Frame();
		Assert.Equal(1.5f, aspect.transform.localScale.x, 3);
		Assert.Equal(0.5f, border.transform.position.x, 3);
		Assert.Equal(0.75f, ratio.transform.localScale.x, 3);
		Assert.Equal(4f / 3, fullX.transform.localScale.y, 3);
		Assert.Equal(new Rect(240, 0, 1440, 1080), fit.guiTexture.pixelInset);
		Assert.True(Screen.showCursor);
		Screen.width = 800;
		Screen.height = 600;
		var narrow = Obj("Narrow", 0, 0);
		// GUIAspect is added while the object is inactive and already scaled 0.4. After
		// activation, the expected 0.3125 equals 0.4 × 800/1024.
		narrow.SetActive(false);
		narrow.transform.localScale = new Vector3(0.4f, 1, 1);
		narrow.AddComponent<GUIAspect>().orgsize = new Vector2(1024, 768);
		narrow.SetActive(true);
		Assert.Equal(0.3125f, narrow.transform.localScale.x, 4);
	}

	[Fact]
	public void S1_VectorShapes() {
		var circle = Get<Circle>(Obj("Circle", 0, 0, typeof(Circle)));
		var rect = Get<Rectangle>(Obj("Rect", 0, 0, typeof(Rectangle)));
		Host.Frame();
		System.Func<Component, RageSplinePoint[]> points = c => Get<RageSpline>(c.gameObject).spline.points;
		circle.InnerRadius = 0;
		circle.UpdateShape();
		// By default the circle has a radius of 50 and 4 points. An inner radius of 20 makes 10
		// points, 5 at radius 20 and 5 at 50.
		Assert.Equal(4, points(circle).Length);
		Assert.All(points(circle), p => Assert.Equal(50, p.point.magnitude, 3));
		circle.InnerRadius = 20;
		circle.UpdateShape();
		Assert.Equal(new[] { 20f, 20, 20, 20, 20, 50, 50, 50, 50, 50 }, points(circle).Select(p => Mathf.Round(p.point.magnitude)));
		circle.EndAngle = 90;
		circle.UpdateShape();
		// An end angle of 90 leaves a quarter ring, outer points first, then inner. With no inner
		// radius, the last point is the centre and triangles are drawn in reverse order.
		Assert.Equal(new[] { new Vector3(0, 50, 0), new Vector3(50, 0, 0), new Vector3(20, 0, 0), new Vector3(0, 20, 0) }, points(circle).Select(p => p.point));
		circle.InnerRadius = 0;
		circle.UpdateShape();
		Assert.Equal(Vector3.zero, points(circle).Last().point);
		Assert.True(Get<RageSpline>(circle.gameObject).inverseTriangleDrawOrder);
		rect.UpdateShape();
		// The rectangle is 50 by 25 around the origin. Fillet corners give 8 points, each 5 units
		// in from a corner and with handles; under chamfer the first point's handle is zero.
		Assert.Equal(new[] { new Vector3(-25, 12.5f, 0), new Vector3(25, 12.5f, 0), new Vector3(25, -12.5f, 0), new Vector3(-25, -12.5f, 0) }, points(rect).Select(p => p.point));
		rect.Corners = CornerType.Fillet;
		rect.UpdateShape();
		Assert.Equal(8, points(rect).Length);
		Assert.Equal(new Vector3(-25, 7.5f, 0), points(rect)[0].point);
		Assert.Equal(new Vector3(-20, 12.5f, 0), points(rect)[1].point);
		Assert.NotEqual(Vector3.zero, points(rect)[0].outCtrl);
		rect.Corners = CornerType.Chamfer;
		rect.UpdateShape();
		Assert.Equal(Vector3.zero, points(rect)[0].outCtrl);
	}
}
