/*
 * Plays a 2D sound once each time the object named "_Player" comes within minDist of this one. The
 * flag resets when the player moves away, so the sound plays again on every fresh approach.
 */
using UnityEngine;

[System.Serializable]
public class ObjZoomIfNearPlayer : MonoBehaviour {
	private Transform obj;
	public float growSize = 1.0f;
	public float minDist = 8;
	private Vector3 orgScale;

	public AudioClip sfx;
	private bool sfxPlayed = false;

	public void  Awake (){
		// This needs a GameObject named "_Player" in the scene when Awake runs.
		obj = GameObject.Find("_Player").transform;
		orgScale = transform.localScale;
	}

	public void  Update (){
		float dist = Vector3.Distance(obj.position, transform.position);

		if(dist < minDist){
			if(!sfxPlayed && sfx){
				HelpClass.PlayAudioClip2D(sfx, 1, .8f);
			}
			// The flag is set even when no clip is assigned, so the sound does not repeat while
			// the player stays inside the range.
			sfxPlayed = true;
		}else{
			sfxPlayed = false;
		}
	}

	public void  Kill (){
		Destroy(this);
	}
}
