/*
 * Makes a balloon float by pushing it up each frame against gravity for its own mass plus
 * massCrate, and draws its string from the balloon to the hook.
 */
using UnityEngine;

public class BaloonPhysics : MonoBehaviour {
	public float massCrate = 1;
	public GameObject hook;
	public LineRenderer lr;
	
	public void Start () {
		Vector3 pos = hook.transform.position;
		pos.z = transform.position.z; //hack to move hook on the same grid
	
		hook.transform.position = pos;
		
		lr = (LineRenderer)GetComponent(typeof(LineRenderer));
	}
	
	public void Update () {
	
		if(rigidbody) {
		rigidbody.AddForce(-Physics.gravity *(rigidbody.mass+massCrate));
		
		// The int overload of Random.Range excludes the max, so r is only -1 or 0 and the sideways
		// nudge never goes right.
		var r = Random.Range(-1,1);
		
		rigidbody.AddForce(new Vector3(r,0,0));
		}
		
		if(lr) {
		lr.SetPosition(0, transform.position);
		lr.SetPosition(1, hook.transform.position);
		}
		
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawWireSphere( transform.position, 0.3f);
	}
}
