/*
 * Destroys its GameObject sec seconds after Awake, three by default.
 */
using UnityEngine;

[System.Serializable]
public class DestroyAfter : MonoBehaviour
{
    public float sec = 3.0f;

    // Use this for initialization
    void Awake()
    {
        Destroy(this.gameObject, sec);
    }


}
