/*
 * Sets the object's x to a normalized screen position: the left edge of the centred 5:4 area plus
 * pos scaled to that area's width.
 */
using UnityEngine;

[System.Serializable]
public class GUIBorderFix : MonoBehaviour
{

    public float m_NativeRatio = 1.25f; // = 5 / 4
    public float pos = 0;
    // Use this for initialization

    void Awake()
    {

        float ratio = (float)Screen.width / (float)Screen.height;
        float cur = (m_NativeRatio / ratio);

        float linearA = (Screen.width - (Screen.height * m_NativeRatio)) * 0.5f;

        float linearNormalized = linearA / (float)Screen.width;

        // At 1920x1080, linearNormalized is about 0.148 and cur about 0.703, so pos 0.5 gives x =
        // 0.5.
        float m = linearNormalized + pos * cur;


        Vector3 vv = this.transform.position;
        vv.x = m;
        this.transform.position = vv;



    }

 
}
