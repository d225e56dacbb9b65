/*
 * Follows the player with lag: each frame it eases toward the player's position plus origOffset, 8
 * units ahead in the facing direction, keeping its own z. SetZoom and CenterHero only set targets
 * that Update eases toward.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	
	public GameObject objectToFollow;
	
	public Vector3 origOffset;
	
	public PlayerController player;
	
	public float followSpeed=0.5f;
	
	//hold y
	public bool noYShift;
	
	private float targetzoom;
	private float orgzoom;
	
	private float viewoffset =1;
	
	//blur
	private bool  doblur ;
	
	//for blur mot
	private bool blurneedlerp;
	
	/// <summary>
	/// Snaps with no easing; Start calls it so the first frames don't sweep in from the scene
	/// position.
	/// </summary>
	public void FastPosition() {
		var z = transform.position.z;
		transform.position = objectToFollow.transform.position + origOffset; 
		
		var x = transform.position;
		x.x = transform.position.x + (player.movement.direction.x) * 8 * viewoffset;	
		transform.position = x;
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
	}
	
	public void Start() {
		
		objectToFollow = GameObject.Find("_Player");
		
		targetzoom = orgzoom = Camera.main.orthographicSize;
		
		player = (PlayerController)objectToFollow.GetComponent(typeof(PlayerController));
	
		FastPosition();
	}
	
	public void Update() {
		var z = transform.position.z;

		var temp = new Vector3();
		
		temp = objectToFollow.transform.position + origOffset; 
		temp.x = temp.x + (player.GetDirectionX()) * 8 * viewoffset;
		
		if(!noYShift)
			temp.y = temp.y - (transform.position.y - 40)*0.1f; //shift a bit window..
		
		// With followSpeed 0.5 at 60 fps, each frame closes roughly 0.8% of the remaining gap.
		transform.position = Vector3.Lerp(transform.position,temp, Time.smoothDeltaTime * followSpeed );
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
	
		//smothing zoom
		if(Camera.main.orthographicSize != targetzoom)
		Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, targetzoom, Time.deltaTime);
		
		if(doblur)
		blurneedlerp = true;
		else
			if(blurneedlerp)
			blurneedlerp = false;
		
	}
	
	
	public  void SetZoom(float zoom) {
		// Zoom is relative to the size read at Start, so 2 doubles it.
		targetzoom = zoom*orgzoom;	
	}
	
	public  void CenterHero(bool state) {
		// true removes the look-ahead and keeps the player centred.
		viewoffset = (state)?0:1;	
	}
	
	
	//blur effect flag
	public  void BlurScreen(bool state) {
		doblur = state;
		
	}
		
}
