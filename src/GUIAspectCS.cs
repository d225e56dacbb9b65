/*
 * Scales a GUITexture to the largest size that fits the screen while keeping its image's aspect
 * ratio, then centres it so the margins (top and bottom, or left and right) are equal.
 */
using UnityEngine;

public class GUIAspectCS : MonoBehaviour {
    private GUITexture myGUITexture;

    private void Awake()
    {
        myGUITexture = gameObject.GetComponent("GUITexture") as GUITexture;
    }

    private void Start()
    {
        int ImgH = guiTexture.texture.height;
        int ImgW = guiTexture.texture.width;
        int display_height = Screen.height;
        int display_width = Screen.width;
        float displayRatio = (float) display_width / display_height;
        float imgRatio = (float) ImgW / ImgH;
        int final_width, final_height;
        // An image narrower than the screen fills the height. For example, a 1024x768 image on
        // 1920x1080 gives width 1440 and pos_x 960-720=240.
        if (imgRatio <= displayRatio)
        {
            final_height = display_height;
            final_width = (int) (display_height * imgRatio);
        }
        else
        {
            final_width = display_width;
            final_height = (int) (final_width / imgRatio);
        }

        float pos_x = display_width / 2 - final_width / 2;
        myGUITexture.pixelInset = new Rect(pos_x, (float)(display_height - final_height) / 2, final_width, final_height);
    }
}
