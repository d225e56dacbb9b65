/*
 * Grows a button to 110% while the mouse is over it, and plays its sound on click. OnMouseOver
 * sets over on each frame of hover, and Update applies the scale and clears over, so the size
 * snaps back on the first frame without hover.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIHover : MonoBehaviour
{
    public bool ON = true;

    public AudioClip sfx;

    public Vector3 target_scale;
    public bool over = false;

    public Vector3 orgsize;

    public GameObject isNotPlay;

    private bool entered = false;

    // Use this for initialization
    public virtual void Start()
    {
        // The scale at Start becomes the resting size.
        orgsize = this.transform.localScale;
    }

    public virtual IEnumerator PlaySFX()
    {
        HelpClass.PlayAudioClip2D(sfx, 1.0f, 1.0f);
        yield return new WaitForSeconds(sfx.length);
    }

    public virtual void OnMouseDown()
    {
        if (sfx)
            HelpClass.PlayAudioClip2D(sfx, 1.0f, 1.0f);

    }

    public virtual void OnMouseOver()
    {
        // When ON is false, hovering does not enlarge the button.
        if (!ON)
            return;

        target_scale = orgsize * 1.1f;
        over = true;
    }


    // Update is called once per frame
    public virtual void Update()
    {
        if (!over)
            entered = false;

        if (!ON)
            return;

        if (!over)
            target_scale = orgsize;

        this.transform.localScale = target_scale;
        // Cleared after each update, so the next frame needs a fresh OnMouseOver.
        over = false;
    }
}
