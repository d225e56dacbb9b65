/*
 * Corrects the object's scale for screen aspect: it narrows the width by native over actual ratio,
 * or with fullX scales the height by the inverse.
 */
using UnityEngine;

[System.Serializable]
public class GUIRatioFix : MonoBehaviour
{

    public float m_NativeRatio = 4f / 3f;
    public bool fullX = false;

    // Use this for initialization
    void Awake()
    {
        if (!fullX)
        {
            float ratio = (float)Screen.width / (float)Screen.height;
            // A 4:3 layout on a 16:9 screen gives 1.333 / 1.778 = 0.75 of the width.
            float scaleX = this.transform.localScale.x * (m_NativeRatio / ratio);

            Vector3 v = this.transform.localScale;
            v.x = scaleX;
            this.transform.localScale = v;

        }

        if (fullX)
        {
            float ratio = (float)Screen.height / (float)Screen.width;
            // On 16:9, the ratio is 0.5625, so the height is scaled by 0.75 / 0.5625 = 1.333.
            float scaleY = this.transform.localScale.y * ((1 / m_NativeRatio) / ratio);

            Vector3 v = this.transform.localScale;
            v.y = scaleY;
            this.transform.localScale = v;

        }
    }
}
