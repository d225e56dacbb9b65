/*
 * At start, gives the default animation clip a random speed between minSpeed and maxSpeed.
 */
using UnityEngine;

public class SM_animSpeedRandomizer : MonoBehaviour {
	public float minSpeed=0.7f;
	public float maxSpeed=1.5f;
	
	public void Start () {
		animation[animation.clip.name].speed = Random.Range(minSpeed,maxSpeed);
	}
}
