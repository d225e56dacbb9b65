/*
 * Passes touches to GUI elements as mouse messages, using the main camera's GUILayer for hit
 * tests. A touch that ends sends OnMouseDown, and a touch that has begun, moved or is held sends
 * OnMouseEnter and OnMouseOver.
 */
using UnityEngine;

public class TouchTest : MonoBehaviour {

	private GUILayer gl;
	
	public void Update () {
		GUIElement hit = null;
		
		foreach(Touch touch in Input.touches) {
		
			if(touch.phase == TouchPhase.Ended) {
				hit = gl.HitTest(touch.position);
				if(hit) {
				    hit.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
			}
			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				hit = gl.HitTest(touch.position);
				if(hit) {
				    hit.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
				    hit.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			
		
		}
		
	}
	
	/// <summary>
	/// gl is only assigned here, so this must run before Update hit-tests.
	/// </summary>
	public void Main () {
		gl = (GUILayer)Camera.main.GetComponent(typeof(GUILayer));
	}
}
