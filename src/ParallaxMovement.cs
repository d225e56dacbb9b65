/*
 * Moves this object by a fraction of the camera's motion each frame to create parallax depth. It
 * then adds a sideways offset driven by smoothed device tilt, with the sign flipped according to
 * landscape orientation.
 */
using UnityEngine;

public class ParallaxMovement : MonoBehaviour
{
    private Vector3 lastCameraPosition;
    private Vector3 lastPosition;

    private float orientMod;
    private float horizontalInput = 0f;

    public float amount;

    void Awake()
    {
        this.lastCameraPosition = Camera.main.transform.position;
        this.lastPosition = transform.position;
    }

    void LateUpdate()
    {
        // Removes the previous frame's tilt offset first. lastPosition is stored before that
        // offset is applied, so offsets never accumulate.
        transform.position = this.lastPosition;

        Vector3 cameraMove = Camera.main.transform.position - this.lastCameraPosition;
        transform.position += cameraMove * (1f - this.amount);

        this.lastCameraPosition = Camera.main.transform.position;
        this.lastPosition = transform.position;

        if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            this.orientMod = 1f;
        else
            this.orientMod = -1;

        this.horizontalInput = Mathf.Lerp(this.horizontalInput, Mathf.Clamp(Input.acceleration.y, -0.3f, 0.3f) * this.orientMod, Time.deltaTime * 2f);
        // With amount 0 the object follows the camera fully and shifts up to 12 units at the 0.3
        // tilt clamp. At 0.5 there is no shift, and above 0.5 the shift reverses.
        float xAdd = (1 - this.amount * 2) * this.horizontalInput * 40f;
        Vector3 pos = this.lastPosition + new Vector3(xAdd, 0, 0);
        transform.position = pos;
    }
}
