/*
 * A trigger gate that checks whether the player has every goodie. On entry it freezes the player
 * and blocks the game, then runs CanPass. CanPass plays a sound, gives control back, and either
 * destroys the gate or shakes the goodie display and allows another try.
 */
using UnityEngine;
using System.Collections;

public class TriggerGoodieCheck : MonoBehaviour {
	
	public AudioClip sfxGood;
	public AudioClip sfxBad;
	/// <summary>
	/// Blocks re-entry while a check is running. It is set back to true only after a failed check.
	/// </summary>
	private bool canPlayAgain = true;
	private bool inside;
	public int forceHero=-1;
	
	private GameController mainscript;
	
	// Use this for initialization
	public void Awake () {
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
	}
	
	public void Update () {
		// Escape while inside gives control back and lifts the block without waiting for the
		// check.
		if ( Input.GetKeyDown(KeyCode.Escape) && inside){
			((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(true);
			((GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController))).InternalChangeBlock(false);
		}
		
	}
	
	/// <summary>
	/// A coroutine started by OnTriggerEnter.
	/// </summary>
	public IEnumerator CanPass(){
		canPlayAgain=false;
		if (((GoodieHUD)GameObject.Find("_MainScript").GetComponent(typeof(GoodieHUD))).HaveAllGoodies()){
			
				
			if (sfxGood){
				HelpClass.PlayAudioClip2D(sfxGood,1f,1f);
				// On success, control returns only after the good sound has finished.
				yield return new WaitForSeconds(sfxGood.length);
			}
			
			((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(true);
			((GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController))).InternalChangeBlock(false);
			
			
			// After success the gate is removed, so canPlayAgain stays false.
			Destroy(gameObject);
		
			} 
			else{
		if (sfxBad)
			HelpClass.PlayAudioClip2D(sfxBad,1f,1f);
		
		((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(true);
		((GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController))).InternalChangeBlock(false);
		// Sent as a message, so any component on the main script object that has this method
		// handles it.
		GameObject.Find("_MainScript").SendMessage("ShakeGoodie");
		
		canPlayAgain=true;
	}
		
	}
	

	public void OnTriggerEnter(Collider other) {
		// Only the object tagged "Player" starts a check, and only if no check is running.
		if (other.tag=="Player" && canPlayAgain){
			inside=true;
			((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(false);
			((GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController))).InternalChangeBlock(true);
			StartCoroutine(CanPass()) ;
		}
	}
	
	/// <summary>
	/// inside only matters for the Escape handling in Update.
	/// </summary>
	public void OnTriggerExit(Collider other) {
		if (other.tag=="Player")
			inside=false;
	}
}
