/*
 * Sets the attached audio pitch from the player's movement speed every frame.
 */
using UnityEngine;

public class SoundRelatedToSpeed : MonoBehaviour {

	private PlayerController pc;
	private GameController mainscript;
	public bool canControl;
	
	public void Awake () {
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
		pc = (PlayerController)GameObject.Find("_Player").GetComponent(typeof(PlayerController));
	}
	
	public void Update () {
		// Linear mapping: speed 0 gives pitch 0.5 and speed 2 gives 1.2.
		audio.pitch = pc.movement.speed*.35f+.5f;
	}
}
