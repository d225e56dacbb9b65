/*
 * Lets a CharacterController shove the non-kinematic rigidbodies it runs into, setting their
 * horizontal velocity to the move direction times pushPower and playing a push sound that never
 * overlaps itself.
 */
using UnityEngine;
using System.Collections;

//http://www.unifycommunity.com/wiki/index.php?title=Pushable_Objects_CharacterController
public class CharacterPusher : MonoBehaviour 
{
    public float pushPower = 2;
	public bool canPushSpecial;
	
	private bool playingPushSound;
	
	private AudioClip pushSfx;
	
	
	void Awake() {
	pushSfx = (AudioClip)Resources.Load("pushSfx");
	}
	
	//http://forum.unity3d.com/threads/21359-Basic-character-controller-%2B-Pushable-Rigidbodies
	
    public void OnControllerColliderHit(ControllerColliderHit hit) 
    {
        Rigidbody body = hit.collider.attachedRigidbody;

        if (body == null || body.isKinematic)
            return;

        // Mostly downward hits, such as standing on the body, are ignored.
        if (hit.moveDirection.y < -0.3f)
            return;
		
		 //skip object pushing if not dynamic...support 2 types of objects. dynamic and special!
       // Note dynamic objects always work

       if(hit.collider.tag == "MovableObj"
        &&!canPushSpecial)
            return;
	
	StartCoroutine(PlayPushSound());
	
	//smootheness!!
	body.velocity = (new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z)) * pushPower;
    } 
	
	public IEnumerator PlayPushSound() {
	// Calls made while the clip is still playing end at once.
	if(playingPushSound) yield break;
	
	playingPushSound = true;
	audio.PlayOneShot(pushSfx,1);
	yield return new WaitForSeconds(pushSfx.length);
	playingPushSound = false;
	}
}
