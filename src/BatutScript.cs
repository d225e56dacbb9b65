using UnityEngine;

public class BatutScript : MonoBehaviour {
	public AudioClip sfx;
	public PlayerController pc;
	
	public void Awake() {
		var go = GameObject.Find("_Player");
		pc = (PlayerController)go.GetComponent(typeof(PlayerController));
	} 
	
	public  void OnTriggerStay(Collider other) {

	}
		
	public  void OnTriggerExit(Collider other) {
		// Keeps the flag set while the player is rising from a bounce; only the player clears it.
		if(other.tag == "Player" && !pc.IsJumping())
		pc.jump.onBatutArea = false; //on exit, false
	}
	
	public  void OnTriggerEnter(Collider other) {
		//player attacks
		if(other.tag == "Player") {	
			
			pc.jump.onBatutArea = true; //on batut
			
			// Bounces only when landing from above or falling at top speed; the flag is cleared at
			// once so the big jump is not taken as standing on the pad.
			if(pc.IsJumpGoingDown() || pc.AtMaxFallSpeed()) {
				pc.jump.onBatutArea = false;
				pc.BigJump(); //jump!
				
				//play jump on anim
				((PackedSprite)GetComponent(typeof(PackedSprite))).DoAnim("jumpon");
				
				//play sound
				if(sfx) HelpClass.PlayAudioClip2D(sfx, 1,1);
			}
		}
	}
}
