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
        // Applied once on Awake; later changes to Z are ignored.
        float z = this.Z;
        Vector3 position = base.transform.position;
        float num2 = (position.z = z);
        Vector3 vector2 = (base.transform.position = position);
    }

    public virtual void Main()
    {
    }
}
