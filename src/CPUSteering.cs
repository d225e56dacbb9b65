using UnityEngine;

public class CPUSteering : MonoBehaviour {

	public float patrolRange = 2;	// horizontal distance from start position where CPU will be strolling around

	private PlayerController controller;
	public CharacterController Ccontroller;

	// variables
	private Vector3 startPos;

	public bool walkSide = true;	// if it is false, CPU will go other side

	private float wantedHorizontalInput;
	private bool dontCheckDist;

	public float dist;
	
	public bool onlyOnHard;

	public void Start() {
	if(onlyOnHard && !GameController.isHardDiff())
	Destroy(this.gameObject);
	
	//force z0
	var pos = transform.position;
	pos.z = 0;
	transform.position = pos;
	
	controller = (PlayerController)GetComponent(typeof(PlayerController));
	Ccontroller = (CharacterController)GetComponent(typeof(CharacterController));
	startPos = transform.position;
	// First run after half a second, then about 30 times per second.
	InvokeRepeating("UpdateRoutine", 0.5f, 0.033f);				// does not need to run every frame, this would be wasteful
	}

public void UpdateRoutine() {
	
	// Only the x distance counts, so patrol is purely horizontal.
	dist = Mathf.Abs(startPos.x - transform.position.x);
	
	// dontCheckDist stops a second turn on the next tick while still past the range; it clears
	// only once back inside 70 percent of patrolRange, e.g. below 1.4 for a range of 2.
	if (dist >= patrolRange && !dontCheckDist) {
		walkSide = !walkSide;
		dontCheckDist = true;
	}
	
	//turn around when hitting something from the side
	if((Ccontroller.collisionFlags & CollisionFlags.Sides) != 0 && !dontCheckDist) {
		walkSide = !walkSide;
		dontCheckDist = true;
	}
	
	
	if(dist < patrolRange * 0.7f)
		dontCheckDist = false;
	
	// control walk
	wantedHorizontalInput = (!walkSide) ? -1 : 1;
	// Eased toward the target so a turn slows and reverses over a few ticks rather than flipping.
	controller.input.HorizontalInput = Mathf.Lerp(controller.input.HorizontalInput, wantedHorizontalInput, Time.deltaTime * 10);
}

void OnDrawGizmos() {
	Gizmos.color = Color.white;
	var a = Gizmos.color;
	a.a = 0.3f;
	Gizmos.color = a;
	Gizmos.DrawWireSphere( startPos, patrolRange);
}

void OnDrawGizmosSelected() {
	Gizmos.color = Color.white;
	Gizmos.DrawWireSphere( transform.position, patrolRange);
}
}
