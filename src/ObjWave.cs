/*
 * Does the same job as its side-to-side counterpart, but bobs the object up and down around its
 * starting Y. Awake stores the Z rotation, the Y position and random phase offsets, and Update
 * recomputes both from Time.time each frame.
 */
using UnityEngine;

[System.Serializable]
public class ObjWave : MonoBehaviour {
	private float rotZ;
	private float posY;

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
		posY = transform.position.y;

		// With integer arguments the maximum is excluded, so the sine phase is 0 to 3 radians and
		// the time offset is 0 to 99 seconds.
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
			// Y is an absolute offset from posY, so a waveRange of 0.01 keeps the object within
			// 0.01 units of where it started.
			pos.y = posY + Mathf.Sin((Time.time * waveSpeed) + rndsin) * waveRange;
			transform.position = pos;
		}
	}

	public void  OnDrawGizmosSelected (){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, waveRange);
	}
}
