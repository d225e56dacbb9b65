/*
 * Holds the level's player state: health, timed invulnerability (godmode), a timed slow-down, the
 * death-and-respawn sequence, and which of the five objects in pluszakiGO is the active character.
 * Awake reads difficulty from PlayerPrefs, finds "_Player" and "Music", then activates defPlayer
 * through ChangePlayer, which copies that character's stats into the PlayerController and resizes
 * its CharacterController. HurtPlayer, KillPlayer, GodOn and SlowDownPlayer only set flags and
 * timers; Update counts them down every frame and applies their effects. playerGO, musicGO and
 * harddiff are static, so every instance shares them and they stay null or stale until Awake runs.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameController : MonoBehaviour {
	/// <summary>
	/// Index into both pluszakiGO and stats that Awake activates, so it must lie in 0–4 and point
	/// at a non-null entry.
	/// </summary>
	public int defPlayer;
	/// <summary>
	/// Stays -1 until Awake calls ChangePlayer; Update indexes pluszakiGO with it every frame, so
	/// Awake must run first.
	/// </summary>
	public int selectedPlayer = -1;
	/// <summary>
	/// ChangePlayer hides the entries other than the chosen one and skips null slots, but the
	/// chosen slot itself must be set.
	/// </summary>
	public GameObject[] pluszakiGO = new GameObject[5];
	public GameObject changeParticles;
	public AudioClip chargeHeroSfx;
	[NonSerialized]
	public static GameObject playerGO;
	[NonSerialized]
	public static GameObject musicGO;
	/// <summary>
	/// While true, HurtPlayer does nothing and Update keeps the Timer paused; KillPlayer sets it
	/// and the respawn in Update clears it.
	/// </summary>
	public bool inPopCut;
	/// <summary>
	/// Multiplies the active sprite's PackedSprite height to give the base collision height in
	/// ChangePlayer.
	/// </summary>
	public float collisionHeightFactor = 0.75f;
	public int healthEasy = 5;
	public int healthHard = 3;
	/// <summary>
	/// When true, LoadLastCheckpoint asks for a reload of the current scene.
	/// </summary>
	public bool reloadOnDie;
	public bool changedHero;
	[NonSerialized]
	public static bool harddiff;
	/// <summary>
	/// Reset to healthEasy or healthHard in Awake and after each respawn; AddHealth caps it at 5.
	/// </summary>
	public int health = 5;
	public bool canChangeHero = true;
	public bool showScore = true;
	public string score;
	public float score_target;
	public int int_score;
	public bool endLevel;
	private PlayerController pC;
	private float godtimer;
	/// <summary>
	/// Base height for SetCollisionHeight, recomputed on each character switch.
	/// </summary>
	private float collisionHeight;
	public bool godmode;
	private float slowDownTimer;
	private bool slowDown;
	/// <summary>
	/// True for the 4 seconds between KillPlayer and the respawn in Update.
	/// </summary>
	public bool killroutine;
	private float killtimer;
	private bool internalblock;
	public Timer timer;
	public Transform lastCheckpoint;
	/// <summary>
	/// Indexed by the same character number as pluszakiGO.
	/// </summary>
	public CharacterStats[] stats = new CharacterStats[5];
	
	public virtual void  InternalChangeBlock ( bool state   )   {
			internalblock = state;
	}
	
	public virtual void  LoadLastCheckpoint ()   {

		if (reloadOnDie)
		{
			// The method does not return after this request, so the move and Spawn below still
			// run.
			Application.LoadLevel (Application.loadedLevel);
		}
		

		// lastCheckpoint must be assigned before any death.
		playerGO.transform.position = lastCheckpoint.position;
		((PlayerController)playerGO.GetComponent(typeof(PlayerController))).Spawn();
	}
	
	/// <summary>
	/// Health is not reduced here; it starts a slow-down and a short invulnerability, then
	/// broadcasts "Hurt" to the player object and its children.
	/// </summary>
	public virtual void  HurtPlayer ()   {


			if (godmode || killroutine || inPopCut)
				return;
			SlowDownPlayer ();
			HurtGodOn ();
			playerGO.BroadcastMessage ("Hurt");
	}
	
	/// <summary>
	/// Coroutine started by TakeHealth when health runs out. It sets killtimer to 4, which Update
	/// counts down to respawn. The fade to black starts after 2 seconds, halfway through that
	/// countdown.
	/// </summary>
	public virtual IEnumerator  KillPlayer ()   {
		((PlayerController)playerGO.GetComponent(typeof(PlayerController))).SetControllable (false);
		
		var cams = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
		cams.SetZoom (0.6f);
		cams.CenterHero (true);
		TakeAllHealth ();
		


		UnityEngine.Object bp = Resources.Load ("diefx");
		
		// The "diefx" prefab is placed 10 units along negative z from the player.
		Instantiate (bp, playerGO.transform.position - new Vector3 (0, 0, 10), Quaternion.identity);
		killtimer = 4;
		killroutine = true;
		playerGO.BroadcastMessage ("Hurt");
		inPopCut = true;
		yield return new WaitForSeconds (2);
		((LevelIntro)GetComponent(typeof(LevelIntro))).FadeToBlack ();
	}
	
	public virtual bool  SetCollisionHeight ( float x   )   {
		// Returns false when the height already matches, so repeated calls with the same x do
		// nothing.
		if (Mathf.Approximately (((CharacterController)playerGO.GetComponent(typeof(CharacterController))).height, collisionHeight * x))
			return false;
		((CharacterController)playerGO.GetComponent(typeof(CharacterController))).height = collisionHeight * x;
		// Worked example: height 10 gives diff (14.38894 − 10) × 0.5 = 2.19447 and center y
		// −2.19447. The capsule bottom, center − height/2, comes out at −7.19447 for any height,
		// so it stays at a fixed local offset.
		var diff = (14.38894f - ((CharacterController)playerGO.GetComponent(typeof(CharacterController))).height) * 0.5f;
		((CharacterController)playerGO.GetComponent(typeof(CharacterController))).center = new Vector3 (0, -diff, 0);
		return true;
	}
	
	public virtual int  GetHealth ()   {
			return health;
	}
	
	public virtual float  GetActivePlayerHeight ()   {
			return ((PackedSprite)pluszakiGO [selectedPlayer].GetComponent(typeof(PackedSprite))).height;
	}
	
	public virtual int  GetActivePlayer ()   {
			return selectedPlayer;
	}
	
	public virtual void  AddScore ( int amount   )   {
			// Each point takes 0.1 off the timer: AddScore(30) calls DecTimer(3).
			timer.DecTimer (amount * 0.100f);
	}
	
	public virtual void  Update ()   {
		
			// When killtimer reaches zero, this block respawns the player, resets health by
			// difficulty, restores the camera and control, and restarts invulnerability and
			// slow-down as after a hit.
			if (killroutine)
		{
			killtimer -= Time.deltaTime;
			if (!(killtimer > 0))
			{
				killroutine = false;
				LoadLastCheckpoint ();
				if (!isHardDiff ())
					health = healthEasy;
				else
					health = healthHard;
				inPopCut = false;
				var cams = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
				cams.FastPosition ();
		
				cams.SetZoom (1);
				cams.CenterHero (false);
				((LevelIntro)GetComponent(typeof(LevelIntro))).FadeToScreen ();
				
				((PlayerController)playerGO.GetComponent(typeof(PlayerController))).SetControllable (true);
				HurtGodOn ();
				SlowDownPlayer ();
			}
		}
		if (showScore)
			score = timer.curStrTime;

		if (canChangeHero && ((PlayerController)playerGO.GetComponent(typeof(PlayerController))).IsIdle() && !internalblock)
		{
		}
		
		if (godmode)
		{
			godtimer -= Time.deltaTime;
			// Alpha swings between 0.2 and 1.0; at Time.time 0.1, PingPong(0.4, 0.8) + 0.2 gives
			// 0.6.
			var a = Mathf.PingPong(Time.time * 4,0.8f) + 0.2f;
			Color col = pluszakiGO [selectedPlayer].renderer.material.color;
			col.a = a;
			pluszakiGO [selectedPlayer].renderer.material.color = col;
			if (!(godtimer > 0))
			{
				godmode = false;
				col = pluszakiGO [selectedPlayer].renderer.material.color;
				col.a = 1f;
				pluszakiGO [selectedPlayer].renderer.material.color = col;
			}
		}
		else
		{
			// Forces the sprite opaque every frame while not invulnerable.
			Color col = pluszakiGO [selectedPlayer].renderer.material.color;
			col.a = 1f;
			pluszakiGO [selectedPlayer].renderer.material.color = col;
		}
		if (killroutine)
		{
			// This runs after the godmode block, so its alpha wins. killtimer 4 gives 1, 3.5 gives
			// 0.5, and 3 or less gives 0: the sprite fades out in the first second and stays
			// hidden until respawn.
			var a = Mathf.Clamp01(killtimer - 3);
			Color col = pluszakiGO [selectedPlayer].renderer.material.color;
			col.a = a;
			pluszakiGO [selectedPlayer].renderer.material.color = col;
		}

		if (slowDown)
		{
			slowDownTimer -= Time.deltaTime;
		
			
			
			((PlayerController)playerGO.GetComponent(typeof(PlayerController))).movement.slowDown = true;
			// The movement flag is written every frame, so it reflects slowDown once the timer
			// runs out.
			if (!(slowDownTimer > 0))
			{
				slowDown = false;
			
			
				((PlayerController)playerGO.GetComponent(typeof(PlayerController))).movement.slowDown = false;
			}
		}
		else
		{
			((PlayerController)playerGO.GetComponent(typeof(PlayerController))).movement.slowDown = false;
		}

		if (showScore)
		{
			// The timer runs only after the player first moves, and is paused while inPopCut.
			if (pC.IsMoving() && !endLevel)
			{
				timer.RunTimer();
				timer.PauseTimer(inPopCut);
			}

			if (endLevel)
				timer.EndTimer();
		}

		if (endLevel)
			InternalChangeBlock(true);
	}
	
	public virtual IEnumerator  changedHeroToFalse ()   {
		// changedHero is cleared after one yield, so it stays true for the rest of the frame in
		// which the user switched.
		yield return typeof(WaitForEndOfFrame);
		changedHero = false;
	}
	
	public virtual void  SleepTime ( bool st   )   {
		timer.PauseTimer(st);
	}
	
	public virtual void  SaveLevel ()   {
	}
	
	public virtual void  SaveScore ()   {
		
			// score_target is truncated to an int before being saved.
			PlayerPrefs.SetInt ("score", (int)score_target);
			PlayerPrefs.Save();

	}
	
	public static bool isHardDiff ()   {
		
			return harddiff;
	}
	
	public virtual void  NotMove ()   {
			pC.canControl = false;
	}
	
	public virtual void  Move ()   {
			pC.canControl = true;
	}
	
	public virtual void  Awake ()   {
			Resources.UnloadUnusedAssets ();

			// -1 is SleepTimeout.NeverSleep, which stops the screen dimming during play.
			Screen.sleepTimeout = -1;
			SaveLevel ();
			// Difficulty must be read before health is chosen below.
			harddiff = PlayerPrefs.GetInt ("d") == 1;
			print ("diff :" + harddiff);
			if (!isHardDiff ())
				health = healthEasy;
			else
				health = healthHard;
			// timer, playerGO and pC must be found before ChangePlayer, which uses them.
			timer = (Timer)GetComponent(typeof(Timer));
			playerGO = GameObject.Find ("_Player");
			pC = (PlayerController)playerGO.GetComponent(typeof(PlayerController));
			musicGO = GameObject.Find ("Music");
			selectedPlayer = defPlayer;
			    // force is true, so the call is not skipped for the already-selected index and no
			    // particles or sound play.
			    ChangePlayer (selectedPlayer, true, false);
	}
	
	public virtual void  ChangePlayer ( int no , bool force , bool user   )   {

			// Picking the current character does nothing unless forced.
			if (no == selectedPlayer && !force)
				return;
		
		if (user)
		{
			changedHero = true;
			StartCoroutine (changedHeroToFalse ());
		}
		for (int a = 0; a < 5; a++)
		{
			if (a == no)
				continue;
			if (!pluszakiGO [a])
				continue;
			pluszakiGO [a].SetActiveRecursively (false);
		}
	
		// pluszakiGO[no] must be non-null, because nothing checks it here.
		pluszakiGO [no].SetActiveRecursively (true);
		selectedPlayer = no;
		// Particles and the switch sound play only on non-forced switches.
		if (!force)
		{
			    Instantiate (changeParticles, pluszakiGO [no].transform.position - new Vector3 (0, 0, 10), Quaternion.identity);

		
			HelpClass.PlayAudioClip2D (chargeHeroSfx, 1, 1);
		}
		pC.movement.walkSpeed = stats [no].walkspeed;
		pC.movement.airWalkSpeed = stats [no].airwalkspeed;
		pC.movement.gravity = stats [no].gravity;
		pC.movement.maxFallSpeed = stats [no].maxfallspeed;
		pC.canDuck = stats [no].canduck;
		pC.canRoll = stats [no].canroll;
		pC.jump.height = stats [no].jump;
		// Character 2 can never jump, whatever its stats say.
		if (no == 2)
			pC.jump.enabled = false;
		else
			pC.jump.enabled = true;

		PlayerRoll roll = (PlayerRoll)playerGO.GetComponent(typeof(PlayerRoll));
		// PlayerRoll is optional and its pending roll is cancelled; the player object must carry a
		// CharacterPusher.
		if (roll)
		{
			roll.dorolltimer = 0;
			roll.doroll = false;
		}
		CharacterPusher chp = (CharacterPusher)playerGO.GetComponent(typeof(CharacterPusher));
		chp.canPushSpecial = stats [no].canpush;
		// Uses the new sprite's height, so the collider is resized to each character.
		collisionHeight = GetActivePlayerHeight () * collisionHeightFactor;
		SetCollisionHeight (1);
	}
	
	public virtual void  AddHealth ( int i   )   {

			health += i;
			// The cap is 5 on both difficulties: health 4 plus 3 gives 5.
			if (health > 5)
				health = 5;
	}
	
	public virtual void  TakeAllHealth ()   {
		health = 0;
	}
	
	public virtual void  SlowDownPlayer ()   {
		
		
		slowDownTimer = 5; 
		// A new call restarts the timer rather than adding to it.
		if (GameController.isHardDiff())
			slowDownTimer = 7;
		slowDown = true;
	}
	
	public virtual void  TakeHealth ()   {

			// When health reaches zero or less, KillPlayer starts.
			health--;
			if (health <= 0)
				StartCoroutine (KillPlayer ());
	}
	
	public virtual void  GodOn ()   {
		
			godmode = true;
			// 13 seconds, against 5 (7 on hard) for HurtGodOn.
			godtimer = 13;
	}
	
	public virtual void  HurtGodOn ()   {
		
			godmode = true;
			godtimer = 5;
			if (GameController.isHardDiff())
				godtimer = 7;
	}
	
	public virtual void  Main ()   {
	}
}
