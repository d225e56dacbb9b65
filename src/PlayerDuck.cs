/*
 * Each frame, shrinks the player's collision height to 0.6 through GameController while the player
 * is duck-moving, and moves it up 0.2 when SetCollisionHeight returns true; otherwise it restores
 * the height to 1. Awake needs an object named "_MainScript" that has a GameController.
 */
using UnityEngine;

[System.Serializable]
public class PlayerDuck : MonoBehaviour {
	private GameController mainscript;
	private PlayerController pC;
	private bool checkDuck = false;
	
	public void Update(){
		// The controller is fetched every frame through the static GameController.playerGO rather
		// than cached in pC.
		if((GameController.playerGO.GetComponent(typeof(PlayerController)) as PlayerController).IsDuckMoving()){
			if(mainscript.SetCollisionHeight(0.6f))
				(GameController.playerGO.GetComponent(typeof(CharacterController)) as CharacterController).Move(Vector3.up * 0.2f);
		}else
			mainscript.SetCollisionHeight(1);
	}
	
	public void Awake(){
		mainscript = (GameObject.Find("_MainScript").GetComponent(typeof(GameController)) as GameController);
	}
}
