/*
 * Sways an object about its Z axis or spins it steadily, and can also bob it left and right around
 * its starting X. Awake stores the starting rotation and X along with two random phase offsets, so
 * copies of the object do not move in step. Update then rebuilds the rotation and X from Time.time
 * each frame.
 */
using UnityEngine;

[System.Serializable]
public class ObjSide : MonoBehaviour {
	private float rotZ;
	private float posX;

	public float rotateSpeed = 1;
	public float waveSpeed = 1;

	public float angle = 45;
	public float waveRange = .01f;

	public bool Wave = false;
	public bool Rotate = true;
	public bool NoPingPong = false;

	private float rndsin;
	private float rndtime;

	public void  Awake (){
		rotZ = transform.eulerAngles.z;
		posX = transform.position.x;

		// The int overload of Random.Range excludes its maximum, so rndsin is one of 0 to 3 and
		// rndtime is a whole number from 0 to 99.
		rndsin = Random.Range(0,4);
		rndtime = Random.Range(0,100);
	}

	public void  Update (){
		if(Rotate){
			if(!NoPingPong)
				transform.eulerAngles = new Vector3(0,0,rotZ + Mathf.PingPong((Time.time + rndtime) * rotateSpeed, angle) - angle * 0.5f);
			else
				transform.eulerAngles = new Vector3(0,0,rotZ + (Time.time + rndtime) * rotateSpeed);
		}

		if(Wave){
			Vector3 pos = transform.position;
			// X is rebuilt from the stored posX every frame rather than added to, so the object
			// never drifts and Y and Z stay as they are.
			pos.x = posX + Mathf.Sin((Time.time * waveSpeed) + rndsin) * waveRange;
			transform.position = pos;
		}
	}

	public void  OnDrawGizmosSelected (){
		Gizmos.color = Color.red;
		 // The sphere's radius is waveRange, the furthest the wave moves the object from its
		 // centre.
		 Gizmos.DrawWireSphere(transform.position, waveRange);
	}
}
