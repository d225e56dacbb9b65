/*
 * Tints the object's material with a random hue when it awakes. Reading renderer.material gives
 * each object its own material instance.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomColor : MonoBehaviour
{
    public RandomColor()
    {
    }

    public virtual void Awake()
    {
        Color color = new ColorHSV(UnityEngine.Random.Range(0f, 256f), 1f, 0.5f).ToColor();
        base.renderer.material.color = color;
    }

    public virtual void Main()
    {
    }
}
