using System;
using UnityEngine;

[Serializable]
public class ScorePopUpScript : MonoBehaviour
{
    public bool onlyColor;

    public ScorePopUpScript()
    {
    }

    public virtual void Update()
    {
        if (!onlyColor)
        {
            float num = base.transform.position.y + (Time.deltaTime * 4f);
            Vector3 position = base.transform.position;
            float num2 = (position.y = num);
            Vector3 vector2 = (base.transform.position = position);
        }
        // Alpha drops by 0.33 per second, so a fully opaque pop-up fades in about 3 s.
        float num3 = base.renderer.material.color.a - (Time.deltaTime * 0.33f);
        Color color = base.renderer.material.color;
        float num4 = (color.a = num3);
        Color color2 = (base.renderer.material.color = color);
        // With onlyColor the object fades but is never destroyed.
        if (!onlyColor && (base.renderer.material.color.a <= 0f))
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
