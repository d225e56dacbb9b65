/*
 * While its Sprite child is visible, moves straight toward the player at speed units per second,
 * 1.5 times faster on hard difficulty. It halts near the player when stopNear is set, or once Kill
 * runs, and can then fade out.
 */
using UnityEngine;


public class CPUFlyIntoPlayer : MonoBehaviour {
	public Transform target;
	 
	private bool stop;
	
	public float speed = 3;
	
	public bool stopNear;
	public float stopNearDist;
	
	public bool fadeAfterStop;
	
	public GameObject prefab;
	
	void Start () {
		target = GameObject.Find("_Player").transform;
		 
		if(GameController.isHardDiff()) speed *= 1.5f;
	}
	
	void Update () {
	if(!transform.Find("Sprite").renderer.isVisible) return;
	
	// dir points from the player to this object, which is why it is subtracted to move closer.
	var dir = (transform.position - target.position).normalized;
	
	if(stopNear && Vector3.Distance( transform.position, target.position) < stopNearDist)
	stop = true;
	
	if(!stop)
	transform.position = transform.position - ((dir * speed )) * Time.deltaTime ;
	
	if(fadeAfterStop && stop) {
	var a = transform.Find("Sprite").renderer.material.color.a - Time.deltaTime;
	var c = transform.Find("Sprite").renderer.material.color;
	c.a = a;
	transform.Find("Sprite").renderer.material.color = c; //fade it
	}
	}
	
	
	
	void Kill () {
		// The spawned prefab sits 10 units toward negative z.
		if(prefab)
		Instantiate(prefab, transform.position - new Vector3(0,0,10) , Quaternion.identity);
		
		//stop
		stop = true;
	}

}
