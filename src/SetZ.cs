/*
 * Moves the object to the Z depth set in the inspector once, when it awakes, keeping its x and y.
 */
using System;
using UnityEngine;

[Serializable]
public class SetZ : MonoBehaviour
{
    public float Z;

    public SetZ()
    {
    }

    public virtual void Awake()
    {
        Vector3 position = transform.position;
        position.z = Z;
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
