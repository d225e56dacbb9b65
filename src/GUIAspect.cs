using UnityEngine;

[System.Serializable]
public class GUIAspect : MonoBehaviour
{
    public Vector2 orgsize;


    // Use this for initialization
    void Awake()
    {
        // Both branches multiply by Screen.width / orgsize.x; 1920 over 1280 gives 1.5 and 960
        // gives 0.75. Equal widths fall into the second branch, where the factor is 1.
        if (!(orgsize.x >= Screen.width))
        {
            float at = this.transform.localScale.x * (Screen.width / orgsize.x);
            Vector3 vv = this.transform.localScale;
            vv.x = at;
            this.transform.localScale = vv;

        }
        else
        {
            float xx = this.transform.localScale.x * (Screen.width / orgsize.x);
            Vector3 vvv = this.transform.localScale;
            vvv.x = xx;
            this.transform.localScale = vvv;
        }
    }
}
