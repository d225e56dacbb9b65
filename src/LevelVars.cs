/*
 * Holds a popup prefab that is assigned in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class LevelVars : MonoBehaviour
{
	public GameObject scorepopup;
}
