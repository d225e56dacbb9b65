using UnityEngine;

[System.Serializable]
public class GUIAspect : MonoBehaviour
{
    public Vector2 orgsize;


    // Use this for initialization
    void Awake()
    {
        // Scales x by Screen.width / orgsize.x; 1920 over 1280 gives 1.5 and 960 gives 0.75.
        float scaleX = this.transform.localScale.x * (Screen.width / orgsize.x);
        Vector3 scale = this.transform.localScale;
        scale.x = scaleX;
        this.transform.localScale = scale;
    }
}
