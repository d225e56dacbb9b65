using UnityEngine;

/// <summary>
/// Movement settings and per-frame state of a PlayerController, for the hero and CPU enemies alike.
/// </summary>
[System.Serializable]
public class PlatformerControllerMovement {
	public float walkSpeed = 3.0f;
	public float airWalkSpeed = 3.0f;
	public float gravity = 20.0f;
	public float maxFallSpeed = 20.0f;
	public float speedSmoothing = 10.0f;
	public float rotationSmoothing = 10.0f;

	[System.NonSerialized]
	public Vector3 direction = Vector3.zero;
	[System.NonSerialized]
	public float speed = 0.0f;
	[System.NonSerialized]
	public float verticalSpeed = 0.0f;
	[System.NonSerialized]
	public Vector3 inAirVelocity = Vector3.zero;
	/// <summary>
	/// Replaces the input for one frame when not zero.
	/// </summary>
	[System.NonSerialized]
	public float forceSpeed = 0.0f;
	[System.NonSerialized]
	public Vector3 velocity;
	[System.NonSerialized]
	public float hangTime = 0.0f;
	[System.NonSerialized]
	public CollisionFlags collisionFlags;
	[System.NonSerialized]
	public Vector3 groundNormal = Vector3.up;
	[System.NonSerialized]
	public Vector3 groundPoint;
	[System.NonSerialized]
	public string groundTag = "Untagged";
	[System.NonSerialized]
	public bool isMoving = false;
	[System.NonSerialized]
	public bool isDuckMoving = false;
	[System.NonSerialized]
	public bool isRollMoving = false;
	[System.NonSerialized]
	public bool slowDown = false;
}
