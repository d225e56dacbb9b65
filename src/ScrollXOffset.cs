/*
 * Scrolls the material's texture horizontally. The offset is time multiplied by scrollSpeed, so at
 * the default 0.5 the texture advances one full width every two seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollXOffset : MonoBehaviour
{
    public float scrollSpeed;

    public ScrollXOffset()
    {
        scrollSpeed = 0.5f;
    }

    public virtual void Update()
    {
        renderer.material.mainTextureOffset = new Vector2(Time.time * scrollSpeed, 0f);
    }

    public virtual void Main()
    {
    }
}
