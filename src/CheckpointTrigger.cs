/*
 * Sets where the player respawns: GameController's lastCheckpoint becomes this transform at Awake
 * when StartCheckpoint is set, and whenever the player enters the trigger.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour {
	private GameController mainscript;
	
	public bool StartCheckpoint;
	
	public void Awake() {
		// Get controller script reference
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
		
		//level start point
		if(StartCheckpoint)
		mainscript.lastCheckpoint = transform;
	}
	
	public void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		mainscript.lastCheckpoint = transform;
	}
}
