using UnityEngine;

public class SM_destroyThisTimed : MonoBehaviour {
	public float destroyTime;

	public SM_destroyThisTimed() {
		destroyTime = 5;
	}

	// Use this for initialization
	public void Start () {
		// Destroys the object destroyTime seconds after Start. The default of 5 comes from the
		// constructor, and an inspector value replaces it.
		Destroy(gameObject,destroyTime);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
