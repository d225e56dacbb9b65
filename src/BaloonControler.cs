using UnityEngine;

public partial class BaloonControler : MonoBehaviour {
	//baloons
	public GameObject B1;
	public GameObject B2;
	public GameObject B3;
	public GameObject B4;
	public GameObject B5;
	
	private GameController mainscript;
	
	
	public void Awake() {	
		// Get controller script reference
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
	}
	
	
	/// <summary>
	/// Reads health after it has been lowered, so health 4 means the first hit and drops the last
	/// balloon, B5.
	/// </summary>
	public void Hurt() {
	var h = mainscript.GetHealth();
	
	if(h == 4) { //1st hurt
	BrokeConnection(B5);
	} else if(h == 3) { //2nd hurt
	BrokeConnection(B4);
	} else if(h == 2) { //3rd hurt
	BrokeConnection(B3);
	} else if(h == 1) { //4th hurt
	BrokeConnection(B2);
	} else if(h == 0) { //5th hurt
	// Health 0 drops B1, the last balloon; any other value drops nothing.
	BrokeConnection(B1);
	}
	
	
		
	}
	
	/// <summary>
	/// The balloon breaks free: off the player, its string gone, left to BaloonPhysics' lift. An
	/// empty slot is skipped.
	/// </summary>
	public void BrokeConnection(GameObject baloon) {
	if(!baloon) return;
	baloon.transform.parent = null;
	Destroy(baloon.GetComponent(typeof(LineRenderer)));
	if(baloon.rigidbody) baloon.rigidbody.isKinematic = false;
	}
}
