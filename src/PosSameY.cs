/*
 * Every frame, sets this object's height to match another transform's height, leaving x and z
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class PosSameY : MonoBehaviour
{
    public Transform getfrom;

    public PosSameY()
    {
    }

    public virtual void Update()
    {
        float y = getfrom.position.y;
        Vector3 position = base.transform.position;
        float num2 = (position.y = y);
        Vector3 vector2 = (base.transform.position = position);
    }

    public virtual void Main()
    {
    }
}
