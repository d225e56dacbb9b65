/*
 * At start, plays one clip chosen at random from animList at a random speed between minSpeed and
 * maxSpeed.
 */
using UnityEngine;

public class SM_animRandomizer : MonoBehaviour {

	public AnimationClip[] animList;
	public AnimationClip actualAnim;
	public float minSpeed=0.7f;
	public float maxSpeed=1.5f;
	
	// Use this for initialization
	public void Start () {
		// With two int arguments, Random.Range returns an int from 0 to Length-1, so rounding
		// leaves it unchanged.
		float currentAnimNr = Mathf.Round( Random.Range(0,animList.Length) );
		actualAnim = animList[(int)currentAnimNr];
		
		animation.Play(actualAnim.name);
		
		animation[actualAnim.name].speed = Random.Range(minSpeed,maxSpeed);
	}
}
