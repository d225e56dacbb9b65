/*
 * Chooses the sprite animation each frame from the PlayerController on the parent object. The
 * DoAnim calls later in Update override earlier ones, so a jump or fall animation replaces walk or
 * idle. The sprite is flipped through its winding order to face the direction of movement.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAnimator : MonoBehaviour {
	private PackedSprite sprite;
	private PlayerController controller;

	public void Awake(){
		// The controller must sit on the parent object, not on this sprite's own object.
		controller = transform.parent.gameObject.GetComponent(typeof(PlayerController)) as PlayerController;
		sprite = GetComponent(typeof(PackedSprite)) as PackedSprite;
	}

	public void Update () {
		// Nothing is updated while the sprite is off-screen, so it keeps its last animation and
		// facing.
		if(!renderer.isVisible)return;

		if(controller.IsMoving()){
			// Ducking and rolling share the "duck" animation.
			if(!controller.IsDuckMoving() && !controller.IsRollMoving())
				sprite.DoAnim("walk");
			else if(controller.IsDuckMoving() || controller.IsRollMoving()) 
				sprite.DoAnim("duck");
		}else{
			if(!controller.IsDuck())
				sprite.DoAnim("idle");
			else
				sprite.DoAnim("duckidle");
		}

		// Characters under CPU control never get the jump or fall animations.
		if(controller.IsJumping() && !controller.CPUControl){
			if(controller.GetVerticalSpeed() > 0)
				sprite.DoAnim("jumpup");
			else
				sprite.DoAnim("jumpdown");
		}
		//fall
		if(!controller.IsGrounded() && controller.AtMaxFallSpeed() && !controller.CPUControl){
			sprite.DoAnim("jumpdown");
		}

		// A direction.x of exactly 0 falls to the CCW winding, the same as facing left.
		if(controller.movement.direction.x > 0)
			sprite.winding = SpriteRoot.WINDING_ORDER.CW;
		else
			sprite.winding = SpriteRoot.WINDING_ORDER.CCW;
	}
}
