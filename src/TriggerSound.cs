/*
 * Plays sfx in 2D when any collider enters, but only while this renderer is visible.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour {

	public AudioClip sfx;
	
	
	public void OnTriggerEnter(Collider other) {
		if ( this.renderer.isVisible)
			HelpClass.PlayAudioClip2D(sfx,1f,0.8f);
	}
}
