using UnityEngine;

[System.Serializable]
public class PlayerControls : MonoBehaviour {
	public void Update () {
		// Horizontal velocity is set outright to 4 units per second, keeping the vertical one, and
		// is left as is when the keys are released.
		if(Input.GetKey(KeyCode.RightArrow))
			rigidbody.velocity = new Vector3(4,rigidbody.velocity.y,0);
		if(Input.GetKey(KeyCode.LeftArrow))
			rigidbody.velocity = new Vector3(-4,rigidbody.velocity.y,0);
	}
}
