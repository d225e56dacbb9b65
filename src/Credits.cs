/*
 * Scrolls the object between ymin and ymax by a progress pos that grows over time, or with touch
 * drag speed, easing toward it; Polish system language swaps in the pl texture.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
	public float speed;
	public float ymin, ymax;
	
	
	public float pos;
	
	public Texture2D pl;
	
	
	public Credits()
	{
		speed = 1.0f;
		ymin = -1.0f;
		ymax = 1.0f;
	}
	
	public  void Awake()
	{
		if(Application.systemLanguage == SystemLanguage.Polish)
		((GUITexture)GetComponent(typeof(GUITexture))).texture = pl;
	}
	
	public  void Update()
	{
		if(Input.touchCount > 0)
		{
		if(Input.touches[0].phase == TouchPhase.Moved)
		pos += (Input.touches[0].deltaPosition.y / Input.touches[0].deltaTime) * 0.00001f * speed;
		}
		else // for pc...or universal
		pos += (Time.deltaTime * speed) * 0.01f; 
		
		var y = Mathf.Lerp(transform.position.y, Mathf.Lerp(ymin, ymax, pos), Time.deltaTime * 5);
		var temp = transform.position;
		temp.y = y;
		transform.position = temp;
		
		// pos is capped only above; Mathf.Lerp clamps its factor, so values below 0 just hold
		// ymin.
		if(pos > 1)
		pos = 1;
	}
}
