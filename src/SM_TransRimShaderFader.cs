/*
 * Lowers the material's "_AllPower" value every frame by an amount that builds up over time. With
 * the defaults (startStr 2, speed 3) it falls by 6 per second and reaches zero after about 0.33 s.
 */
using UnityEngine;

public class SM_TransRimShaderFader : MonoBehaviour {
	
	public float startStr;
	public float speed;
	
	private float timeGoes;
	private float currStr;
	
	
	public SM_TransRimShaderFader () {
		startStr = 2;
		speed = 3;
	}

	// Update is called once per frame
	public void Update () {
		timeGoes += Time.deltaTime*speed*startStr;
		currStr = startStr - timeGoes;
		
		renderer.material.SetFloat ("_AllPower",currStr);
	}
}
