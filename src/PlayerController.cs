/*
 * Drives a CharacterController in the XY plane. Each Update gathers keyboard, touch and tilt input
 * into `input`, turns it into a horizontal speed and direction, applies gravity and jumping to
 * verticalSpeed, carries the character along with any platform it stood on, calls controller.Move,
 * then tilts the character to the ground normal and handles landing. Instances under CPU control
 * ignore player input and sleep while they are more than 45 units in X from "_Player". The
 * movement, jump and input objects hold the shared state, which other scripts read through the
 * getters at the end. The DidJump and DidLand handlers run through BroadcastMessage.
 */
using UnityEngine;

// Require a character controller to be attached to the same game object
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("2D Platformer/Platformer Controller")]
[System.Serializable]
public class PlayerController : MonoBehaviour {
	/// <summary>
	/// When false, UpdateSmoothedMovementDirection zeroes both axes and Update stops reading the
	/// jump button.
	/// </summary>
	public bool canControl = true;
	
	/// <summary>
	/// When set, Awake starts the character asleep and looks up "_Player", which must then exist.
	/// </summary>
	public bool CPUControl = false;
	[System.NonSerialized]
	public bool canDuck = false;
	[System.NonSerialized]
	public bool canRoll = false;
	public bool raceSteer = false;		
	public bool flySteer = false;
	public bool sleep = false;
	public bool accSteer = false;
	public bool fingerMoveSteer = false;
	
	/// <summary>
	/// This is assigned only in Awake when CPUControl is set, and the sleep checks in Update read
	/// it.
	/// </summary>
	private Transform player;

	public Transform spawnPoint;
	
	public PlatformerControllerMovement movement;
	public PlatformerControllerJumping jump;
	public PlatformerControllerInput input;
	/// <summary>
	/// This on-screen input is merged into `input` every frame.
	/// </summary>
	public PlatformerControllerInput touch;

	private CharacterController controller;

	/// <summary>
	/// This is set by OnControllerColliderHit during Move and used on the next Update to shift the
	/// character by as much as the platform moved.
	/// </summary>
	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;

	/// <summary>
	/// Stores the emitter state from the previous UpdateEffects call, so the emitters are switched
	/// only when the state changes.
	/// </summary>
	private bool areEmittersOn;

	public void Awake () {
		controller = GetComponent<CharacterController>();
		// This makes the repeat check in ApplyJumping, 0 > Time.time, false from the start.
		jump.lastTime = -jump.repeatTime;
		jump.jumping = false;

		if( CPUControl ){
			sleep = true;
			player = GameObject.Find("_Player").transform;
		}

		Spawn();
	}

	public void Spawn(){
		// Faces the character along the object's own right axis, expressed in world space.
		movement.direction = transform.TransformDirection(Vector3.right);
		movement.verticalSpeed = 0;
		movement.speed = 0;
	}

	public void OnDeath(){
		Spawn();
	}
	
	public void StopRollMoving ()	{
		movement.isRollMoving = false;
		input.HorizontalInput = 0;
		movement.forceSpeed = 0;
	}

	/// <summary>
	/// Builds this frame's horizontal value hi from the input sources, sets the facing and the
	/// moving, ducking and rolling flags, and eases movement.speed toward the target speed. Update
	/// calls it before ApplyGravity and ApplyJumping.
	/// </summary>
	public void UpdateSmoothedMovementDirection (){
		// Input :
		if(canControl && !CPUControl)
			input.HorizontalInput = touch.HorizontalInput;
		
		if (canControl && !CPUControl) {
			input.DownButton = Input.GetButton("Down");
			input.DownButton |= touch.DownButton;
			
			// VerticalInput is not cleared in this method, so -1 stays until something overwrites
			// it.
			if(input.DownButton)
				input.VerticalInput = -1;
		}
		
		// Only in the editor, the raw keyboard axes are added on top of the touch values, so hi
		// can go past 1; nHi below caps the speed at 1 times the walk speed.
		if (Application.isEditor) {
			if (canControl && !CPUControl)
				input.HorizontalInput += Input.GetAxisRaw("Horizontal");
			
			if (canControl && !CPUControl)
				input.VerticalInput += Input.GetAxisRaw("Vertical");
		}

		float direction = 0;
		
		//volant dolu = opačný směr
		if(accSteer){
			if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
				direction = 1;
			else
				direction = -1;
		}
				
		if(raceSteer && accSteer){
			// Tilt is clamped to ±0.2, then values under 0.05 count as zero, and the result is
			// multiplied by 5 to cover ±1: a tilt of 0.1 gives 0.5 times direction.
			float vl = Mathf.Clamp(Input.acceleration.y, -0.2f, 0.2f);
			if(Mathf.Abs(vl) < 0.05f)vl = 0;
			input.HorizontalInput = vl * direction * 5;
		}
				
				
		// The finger's Y movement, times 10, becomes the vertical input that flySteer turns into
		// motion in Update.
		if(flySteer && fingerMoveSteer && Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				var vl2 = Input.GetTouch(0).deltaPosition;
				input.VerticalInput = vl2.y * 10;
			}
		}
				
		if(!canControl){
			input.HorizontalInput = 0;
			input.VerticalInput = 0;
		}
		
		// this is important to handle in SMB if jumthbutton is pressed in air
		var hi = input.HorizontalInput;
		// In the air, away from a batut area, hi keeps the current facing unless a direction is
		// pressed, so a jump keeps full speed: with direction.x 1 and no input, hi is 1.
		if(jump.jumping && !jump.onBatutArea){
			hi = movement.direction.x;
			if(input.HorizontalInput > 0) hi = 1;
			if(input.HorizontalInput < 0) hi = -1;
		}
		
		if(input.ForceButton)
			input.DownButton = input.ForceButton;
		
		// forceSpeed replaces hi for this one frame and is then cleared.
		if(movement.forceSpeed != 0) {
			hi = movement.forceSpeed;
			movement.forceSpeed = 0;//cant freeze
		}    
		
		// Is the input being held
		movement.isMoving = Mathf.Abs (hi) > 0.1f;
		
		if(movement.isMoving && input.DownButton && canDuck)
			movement.isDuckMoving = true;
		else
			movement.isDuckMoving = false;
		
		// Rolling needs only a non-zero hi, not the 0.1 threshold that isMoving uses.
		if(hi != 0 && canRoll  && !IsJumping())
			movement.isRollMoving = true;
		else
			movement.isRollMoving = false;
		
		// The direction changes only while moving, so the character keeps its facing when it
		// stops.
		if (movement.isMoving)
			movement.direction = new Vector3(hi, 0, 0);
		  
		var smoothness = movement.speedSmoothing * Time.deltaTime;		
		
		// Smooth the speed based on the current target direction
		var nHi = Mathf.Min(Mathf.Abs(hi),1.0f);
		
		if(!IsJumping())
			nHi *= movement.walkSpeed;
		else
			nHi *= movement.airWalkSpeed;
		
		
		// On the ground, rolling doubles the target speed and slowDown halves it, so with both set
		// the target is the walk speed.
		if(movement.isRollMoving && !IsJumping())
			nHi *= 2;
			
		if(movement.slowDown)
			nHi *= 0.5f;

		// Each frame closes the fraction speedSmoothing × deltaTime of the gap: at 0.2 the speed
		// moves 20% of the way to nHi.
		movement.speed = Mathf.Lerp(movement.speed, nHi, smoothness);
				
		movement.hangTime = 0;
	}

	/// <summary>
	/// Pins Z to 0 so collisions cannot push the character out of the 2D plane.
	/// </summary>
	public void FixedUpdate () {
		var pos = transform.position;
		pos.z = 0;
		transform.position = pos;
	}
	
	public void SmallJump() {
		jump.jumping = true;
		// CalculateJumpVerticalSpeed turns a height into a launch speed, so this jump rises half
		// the normal height.
		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height * 0.5f);
	}
	
	public void BigJump() {
		jump.jumping = true;
		movement.verticalSpeed = CalculateJumpVerticalSpeed(18);
	}
	
	/// <summary>
	/// A jump starts only when the character is grounded and the button is held; Update has already
	/// cleared the button while flying or jumping. The broadcast reaches DidJump on this object.
	/// </summary>
	public void ApplyJumping (){
		// Prevent jumping too fast after each other
		if (jump.lastTime+jump.repeatTime > Time.time)
			return;
		
		if (controller.isGrounded) {
			if (jump.enabled && input.JumpButton) {
				movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
				movement.inAirVelocity = Vector3.zero;
				BroadcastMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
		
	public void ApplyGravity (){		
		// The apex is flagged once per jump, on the first frame the vertical speed is no longer
		// positive.
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0) {
			jump.reachedApex = true;
			DidJumpReachApex();
		}
		
		if (controller.isGrounded)
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
		else {
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		}
			
		// The fall speed is capped here at exactly -maxFallSpeed, which is the equality that
		// AtMaxFallSpeed tests.
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	public float CalculateJumpVerticalSpeed (float targetJumpHeight){
		// This is v = √(2gh), the launch speed that reaches height h under constant gravity: with
		// h = 1 and gravity = 20 it is √40 ≈ 6.32.
		return Mathf.Sqrt( 2 * targetJumpHeight * movement.gravity );
	}
	
	public void DidJumpReachApex (){
		jump.goingDown = true;
	}
	
	public void DidLand (){
		jump.goingDown = false;
		jump.reachedApex = false;
		jump.onBatutArea = false;
	}
	
	public void DidJump (){
		jump.goingDown = false;
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		// The start time feeds the repeat check in ApplyJumping, and the start height records
		// where the jump began.
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}
	
	public void UpdateEffects () {
		// CPU characters that are off-screen skip the effects; a child named "Sprite" with a
		// renderer must exist.
		if(CPUControl && !transform.Find("Sprite").renderer.isVisible) return;
		
		var wasEmittersOn = areEmittersOn;
		// The particle emitters run only while the character is rising during a jump.
		areEmittersOn = jump.jumping && movement.verticalSpeed > 0;
		
		if (wasEmittersOn != areEmittersOn) {
			var particleEmitters = GetComponentsInChildren(typeof(ParticleEmitter));
			for (var i = 0; i < particleEmitters.Length; i++)
				(particleEmitters[i] as ParticleEmitter).emit = areEmittersOn;
		}
	}
	
	public void Update() {
		
		// A sleeping character only checks its distance and wakes within 45 units in X of the
		// player; until then it gets no gravity, movement or effects.
		if (sleep) {
			var dist = Mathf.Abs(player.position.x - transform.position.x);
			if (dist < 45) {
				sleep = false;
			}
		}else{			
			if (!sleep && CPUControl) {
				var dist = Mathf.Abs(player.position.x - transform.position.x);
				if (dist > 45) {
					sleep = true;
				}
			}
			
			//jump key
			if (canControl && !CPUControl){
				input.JumpButton = Input.GetButton ("Jump");
				input.JumpButton = input.JumpButton || touch.JumpButton;
				
				if(input.JumpButton)
					input.VerticalInput = 1;
			}else
				input.JumpButton = false;
			
			if(input.JumpButton && !flySteer) 
				jump.lastButtonTime = Time.time;
			
			//if flying
			if(flySteer || IsJumping())
				input.JumpButton = false;
	
			//-----------------------------
			UpdateSmoothedMovementDirection();
		
			// Apply gravity
			// - extra power jump modifies gravity
			// - controlledDescent mode modifies gravity
			ApplyGravity ();
	
			// Apply jumping logic
			ApplyJumping ();
			
			// If we are standing on a platform, make sure we end up at the
			// right place at the end of the frame. (If we don't do this, we may
			// end up lagging behind a little).
			if (activePlatform != null) {
				// The contact point recorded last frame is mapped through the platform's current
				// transform, and the difference is how far the platform carried it.
				Vector3 newGlobalPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
				Vector3 moveDistance = (newGlobalPoint - activeGlobalPlatformPoint);
				transform.position = transform.position + moveDistance;

				lastPlatformVelocity = (newGlobalPoint - activeGlobalPlatformPoint) / Time.deltaTime;
			}
			else {
				lastPlatformVelocity = Vector3.zero;
			}

			// This is cleared so that only a hit during this frame's Move can set the platform
			// again.
			activePlatform = null;

			var v = transform.position;

			// In race mode, horizontal input becomes vertical motion: an input of 1 gives -10
			// units per second in Y.
			if(raceSteer)
				movement.inAirVelocity = new Vector3(0, -input.HorizontalInput * 10, 0);
			
			if(flySteer){
				input.VerticalInput = Mathf.Clamp(input.VerticalInput, -1.0f, 1.0f);
				movement.inAirVelocity = new Vector3(0, input.VerticalInput * 10, 0);
				// The vertical input is cleared after use, so flying needs new input every frame.
				input.VerticalInput = 0;
			}
			
			// Calculate actual motion
			var motion = movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity;
			motion *= Time.deltaTime;
			
			movement.collisionFlags = controller.Move(motion);
			
			// The velocity comes from the actual displacement, after collisions have trimmed the
			// motion.
			movement.velocity = (transform.position - v) / Time.deltaTime;
			
			// Save lastPosition for velocity calculation.
			if (activePlatform != null) {
				activeGlobalPlatformPoint = transform.position;
				activeLocalPlatformPoint = activePlatform.InverseTransformPoint (transform.position);
			}
				
			// The character eases toward the ground's slope, and toward upright while jumping or
			// falling at top speed.
			var rz = Quaternion.FromToRotation(Vector3.up, movement.groundNormal).eulerAngles.z;
			if(IsJumping() || AtMaxFallSpeed())
				rz = 0;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0,0,rz)), (Time.deltaTime * movement.rotationSmoothing));
				
			if (controller.isGrounded) {
				movement.inAirVelocity = Vector3.zero;
				if (jump.jumping) {
					jump.jumping = false;
					BroadcastMessage("DidLand", SendMessageOptions.DontRequireReceiver);
					
					// inAirVelocity was zeroed just above, so this vector is direction × speed;
					// normalising it brings a direction such as 1.5 back to length 1.
					var bi = movement.direction * movement.speed + movement.inAirVelocity;
					if (bi.sqrMagnitude > 0.01f)
						movement.direction = bi.normalized;
				}
			}
			
			UpdateEffects();
		}
	}
	
	/// <summary>
	/// Hits taken while moving upward are ignored. Only a mostly downward move onto a surface with
	/// normal.y above 0.9 (steepness under about 25.8°) sets the platform and the ground normal.
	/// </summary>
	public void OnControllerColliderHit (ControllerColliderHit hit){
		if(CPUControl && !transform.Find("Sprite").renderer.isVisible) return;
		
		if (hit.moveDirection.y > 0.01f)
			return;
		
		movement.groundPoint = hit.point;
		movement.groundTag = hit.collider.tag;
		
		if (hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f) {
			activePlatform = hit.collider.transform;
			movement.groundNormal = hit.normal;
		}
	}
	
	//----------------------------------------interface-----------------------
	public float GetSpeed(){
		return movement.speed;
	}
	
	public Vector3 GetGroundNormal(){
		return movement.groundNormal;
	}
	
	public Vector3 GetGroundPoint(){
		return movement.groundPoint;
	}
	
	public string GetGroundTag(){
		return movement.groundTag;
	}
	
	public Vector3 GetVelocity(){
		return movement.velocity;
	}
	
	public bool IsMoving () {
		return movement.isMoving;
	}
		
	public bool IsDuckMoving () {
		return movement.isDuckMoving;
	}
	
	public bool IsDuck(){
		// Ducking is judged from the held down button, not from movement.
		return input.DownButton && canDuck;
	}
		
	public bool IsRollMoving () {
		return movement.isRollMoving;
	}
	
	public bool IsJumping () {
		return jump.jumping;
	}
		
	public bool IsGrounded () {
		return controller.isGrounded;
	}
	
	public bool IsJumpGoingDown(){
		// This is true once the character falls faster than half of maxFallSpeed.
		return (GetVerticalSpeed() < -movement.maxFallSpeed * 0.5f);
	}
	
	public bool IsTouchingCeiling(){
		return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
	}
		
	public Vector3 GetDirection () {
		return movement.direction;
	}
	
	public float GetDirectionX () {
		// direction.x can go past 1 from editor keyboard input, so the value is clamped.
		return Mathf.Clamp(movement.direction.x, -1, 1);
	}
	
	public float GetVerticalSpeed () {
		return movement.verticalSpeed;
	}
	
	public bool AtMaxFallSpeed () {
		return movement.verticalSpeed == -movement.maxFallSpeed;
	}
	
	public float GetHangTime () {
		return movement.hangTime;
	}
		
	public void Reset () {
		// Unity calls Reset when the component is added or reset in the editor, so this tags the
		// object as "Player".
		gameObject.tag = "Player";
	}
	
	public bool IsIdle(){
		return !IsMoving() && !IsJumping();
	}
	
	public void SetControllable(bool controllable) {
		canControl = controllable;
		// kill all inputs
		if(!canControl) {
			input.HorizontalInput = 0;
			input.JumpButton = false;
			movement.forceSpeed = 0;
			movement.isRollMoving = false;
			StopRollMoving();
		}
	}
}
