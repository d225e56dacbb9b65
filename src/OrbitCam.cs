/*
 * Orbits this object around a target using the mouse. Start seeds yaw and pitch from the current
 * rotation. Each LateUpdate adds the mouse deltas, clamps the pitch, and places the object
 * `distance` units behind the target along that rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class OrbitCam : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	
	public int yMaxLimit = 80;
	public int yMinLimit = -20;
	
	private float x = 0.0f;
	private float y = 0.0f;
	
	/// <summary>
	/// Shifts by one full turn only when the angle is beyond ±360, then clamps it. For example,
	/// -370 with limits -20..80 gives -10.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {
		if (angle < -360) {
			angle += 360;
		}
		if (angle > 360) {
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}

	public void LateUpdate () {
		if (target != null) {
			
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		
			y = ClampAngle(y, yMinLimit, yMaxLimit);
		
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			
			// Rotating (0,0,-distance) puts the camera behind the target, facing it.
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	// Use this for initialization
	public void Start () {
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Make the rigid body not change rotation
		if (rigidbody != null)
			rigidbody.freezeRotation = true;
	}
}
