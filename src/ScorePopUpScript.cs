/*
 * Makes a score pop-up rise at 4 units per second while its material fades by 0.33 alpha per
 * second. It is destroyed once alpha reaches zero, about three seconds after starting from full
 * opacity.
 */
using System;
using UnityEngine;

[Serializable]
public class ScorePopUpScript : MonoBehaviour
{
    /// <summary>
    /// When set, the object only fades: it neither moves nor is destroyed.
    /// </summary>
    public bool onlyColor;

    public ScorePopUpScript()
    {
    }

    public virtual void Update()
    {
        if (!onlyColor)
        {
            Vector3 position = transform.position;
            position.y += Time.deltaTime * 4f;
            transform.position = position;
        }
        Color color = renderer.material.color;
        color.a -= Time.deltaTime * 0.33f;
        renderer.material.color = color;
        if (!onlyColor && (renderer.material.color.a <= 0f))
        {
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
