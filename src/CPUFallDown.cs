/*
 * Keeps its rigidbody asleep until the player comes within xdist horizontally, then wakes it to
 * fall and plays sfxStart once; after touching Ground, it fades its Sprite child and destroys
 * itself.
 */
using UnityEngine;

public class CPUFallDown : MonoBehaviour {
	public Transform target;
	
	private bool stop;
	
	private bool start;
	
	public float speed = 3;
	public float xdist = 1;
	
	public AudioClip sfxStart;
	public AudioClip sfxEnd;
	
	void Start () {
		target = GameObject.Find("_Player").transform;
	}
	
	void Update () {
		//wait for player to be ~near, like last example
		if(Mathf.Abs(target.transform.position.x - transform.position.x) > xdist) {
		if(!start)
		rigidbody.Sleep();
		} else {
		if(!start) {
			rigidbody.WakeUp();
			
			//played only once
			 if(sfxStart) HelpClass.PlayAudioClip2D(sfxStart, 1,1);
		}
		// start latches, so moving away again never puts the body back to sleep.
		start = true;
		}
		
		if(stop) {
		// Alpha drops by one per second, so an opaque sprite is gone in about a second.
		var a = transform.Find("Sprite").renderer.material.color.a - Time.deltaTime;
		var c = transform.Find("Sprite").renderer.material.color;
		c.a = a;
		transform.Find("Sprite").renderer.material.color = c; //fade it
		}
		
		if(transform.Find("Sprite").renderer.material.color.a <= 0)
		Destroy(transform.gameObject); //destroy when faded out
	}
	
	void Kill () {
	}
	
	
	void OnCollisionEnter(Collision collision) {
	if(collision.collider.tag == "Ground")
	stop = true;
	}
}
