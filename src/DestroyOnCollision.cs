/*
 * Destroys its GameObject when any collider enters its trigger, whatever its tag.
 */
using UnityEngine;

[System.Serializable]
public class DestroyOnCollision : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
        Destroy(this.gameObject);
	}

}
