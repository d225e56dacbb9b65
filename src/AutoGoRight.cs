/*
 * Every frame outside a pop cut, copies canControl and speed onto the player's controller, so the
 * player is driven at a forced speed; hard difficulty scales that speed by 1.5.
 */
using UnityEngine;

public class AutoGoRight : MonoBehaviour {
	private PlayerController pc;
	private GameController mainscript;
	
	public bool canControl;
	public float speed = 1;
	
	public void Awake() {
		// Get controller script reference
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));	
		
		pc = (PlayerController)GameObject.Find("_Player").GetComponent(typeof(PlayerController));
	}
	
	void Update(){
		if(!mainscript.inPopCut) {
			pc.canControl = canControl;
			
			// This is reassigned each frame, so the hard-mode multiplier below is applied once and
			// does not compound.
			pc.movement.forceSpeed = speed;
			
			//hard mode		
			if(GameController.isHardDiff()) pc.movement.forceSpeed *= 1.5f;
		}
	}
}
