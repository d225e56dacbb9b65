/*
 * Runs a one-shot pop-up when the player enters a trigger. The pop-up can switch the hero or show
 * a hint, block input, zoom the camera, silence the music, play a clip and fade an image in on the
 * GUI. The OnTriggerEnter coroutine sets all of this up and schedules when the pop-up ends. Update
 * watches the off flag, fades the image out and, once alpha reaches zero, restores the camera,
 * music and control and marks the trigger used.
 */
using System;
using UnityEngine;

[Serializable]
public class PopUpTrigger : MonoBehaviour
{
    public AudioClip sfx;
    public Texture2D img;
    public float delay;
    public int imgDelay;
    public bool zoomInWithoutSfx;
    public bool autoOffWithoutSfx;
    public bool blockInput;
    public bool heroChange;
    public bool goodieGUI;
    public int forceHero;
    public bool lvlGoal;
    /// <summary>
    /// Set once the pop-up has fully faded out. After that, neither the trigger nor Update does
    /// anything again.
    /// </summary>
    public bool used;
    public bool helpTrigger;
    /// <summary>
    /// True until the player first enters. Update does nothing while it is set.
    /// </summary>
    private bool sleep;
    /// <summary>
    /// Requests the end of the pop-up. Timeouts, Escape, a touch, a hero change or the player
    /// leaving can all set it.
    /// </summary>
    private bool off;
    private bool sfxPlayed;
    private bool showImg;
    private float alpha;
    private AudioSource soundsrc;
    private GameController mainscript;
    public GameObject enableGameObject;

    public PopUpTrigger()
    {
        heroChange = true;
        goodieGUI = true;
        // -1 means no hero is forced or hinted.
        forceHero = -1;
        sleep = true;
    }

    public virtual void Awake()
    {
        mainscript = (GameController) GameObject.Find("_MainScript").GetComponent(typeof(GameController));
    }

    public virtual void Update()
    {
        if (used || sleep)
        {
            return;
        }
        if (mainscript.changedHero)
        {
            off = true;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            off = true;
        }
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // Touch y is measured from the bottom of the screen, so only touches above the
                // lowest fifth dismiss the pop-up.
                if (touch.position.y > (Screen.height * 0.2f))
                {
                    off = true;
                }
            }
        }
        if (showImg && !off)
        {
            // Alpha moves by 1 per second, so a full fade in or out takes one second.
            alpha += Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);
        }
        if (off)
        {
            alpha -= Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);
            // If the image was never shown, alpha is already 0, and cleanup runs in the first
            // Update after off is set.
            if (off && (alpha == 0f))
            {
                used = true;
                showImg = false;
                if (blockInput)
                {
                    ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(true);
                }
                ((SoundController) GameController.musicGO.GetComponent(typeof(SoundController))).SetNormalizedVolume(1f);
                if (soundsrc)
                {
                    soundsrc.Stop();
                }
                ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).SetZoom(1f);
                ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).CenterHero(false);
                mainscript.inPopCut = false;
                if (enableGameObject)
                {
                    enableGameObject.active = true;
                }
            }
            // This runs on every fading frame, including the one that sets used.
            if ((forceHero != -1) && helpTrigger)
            {
                ((HUD) Camera.main.GetComponent(typeof(HUD))).Hint(-1);
            }
        }
    }

    public virtual void OnGUI()
    {
        // GUI.color carries the fade alpha into DrawTexture. lvlGoal selects a different screen
        // rectangle for the image.
        if (showImg && (!used && !lvlGoal))
        {
            Color color = GUI.color;
            color.a = alpha;
            GUI.color = color;
            GUI.DrawTexture(HelpClass.ScrRectCenter(0.55f, 0.3f, 0.7f, 0.35f), img);
        }
        if (showImg && (!used && lvlGoal))
        {
            Color color = GUI.color;
            color.a = alpha;
            GUI.color = color;
            GUI.DrawTexture(HelpClass.ScrRectCenter(0.5f, 0.3f, 0.8f, 0.4f), img);
        }
    }

    public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other)
    {
        if (used)
        {
            yield break;
        }
        // Only the first entry while sleeping starts the sequence. Entering again while a pop-up
        // is running is ignored.
        if (!sleep)
        {
            yield break;
        }
        if (other.tag == "Player")
        {
            if (blockInput)
            {
                mainscript.inPopCut = true;
            }
            if ((forceHero != -1) && !helpTrigger)
            {
                mainscript.ChangePlayer(forceHero, false, false);
            }
            if ((forceHero != -1) && helpTrigger)
            {
                ((HUD) Camera.main.GetComponent(typeof(HUD))).Hint(forceHero);
            }
            ((GoodieHUD) GameObject.Find("_MainScript").GetComponent(typeof(GoodieHUD))).show = goodieGUI;
            // Help triggers always allow hero changes, whatever heroChange holds.
            mainscript.canChangeHero = heroChange;
            if (helpTrigger)
            {
                mainscript.canChangeHero = true;
            }
            sleep = false;
            // PlayerRoll handles this message by ending any roll in progress.
            GameController.playerGO.SendMessage("PopUpEnter", SendMessageOptions.DontRequireReceiver);
            if (blockInput)
            {
                ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(false);
            }
            yield return new WaitForSeconds(delay);
            // Leaving the trigger or pressing Escape during the delay sets off and skips the whole
            // show.
            if (!off)
            {
                if (sfx)
                {
                    ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).SetZoom(0.8f);
                    ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).CenterHero(true);
                    ((SoundController) GameController.musicGO.GetComponent(typeof(SoundController))).SetNormalizedVolume(0f);
                    soundsrc = HelpClass.PlayAudioClip2D(sfx, 1f, 0.8f);
                    sfxPlayed = true;
                }
                if (img)
                {
                    // imgDelay is in whole seconds. When there is a clip, it is counted from the
                    // moment the clip starts.
                    yield return new WaitForSeconds(imgDelay);
                    showImg = true;
                }
                if (sfx && !img)
                {
                    yield return new WaitForSeconds(sfx.length);
                    off = true;
                }
                if (sfx && img)
                {
                    print("" + sfx.length + " " + sfx.name);
                    // The wait subtracts the imgDelay already spent, so the pop-up ends when the
                    // clip does. For example, a 5 s clip with imgDelay 2 shows the image at 2 s
                    // and ends at 5 s.
                    yield return new WaitForSeconds(sfx.length - imgDelay);
                    if (off)
                    {
                        yield break;
                    }
                    // Control, music, zoom and inPopCut are restored here, before the fade. Update
                    // runs the same restoration again when alpha reaches zero.
                    off = true;
                    if (blockInput)
                    {
                        ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(true);
                    }
                    ((SoundController) GameController.musicGO.GetComponent(typeof(SoundController))).SetNormalizedVolume(1f);
                    ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).SetZoom(1f);
                    ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).CenterHero(false);
                    mainscript.inPopCut = false;
                }
                if (!sfx && img)
                {
                    if (zoomInWithoutSfx)
                    {
                        ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).SetZoom(0.8f);
                        ((CameraScript) Camera.main.GetComponent(typeof(CameraScript))).CenterHero(true);
                    }
                    if (autoOffWithoutSfx)
                    {
                        // Without a clip, an image can close itself after three seconds. Otherwise
                        // it stays until another end condition sets off.
                        yield return new WaitForSeconds(3f);
                        off = true;
                    }
                }
                // With neither a clip nor an image, a non-help trigger ends at once. A help
                // trigger stays until the player leaves or another end condition sets off.
                if (!sfx && (!img && !helpTrigger))
                {
                    off = true;
                }
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving ends the pop-up through the fade and cleanup in Update.
            off = true;
        }
    }

    public virtual void Main()
    {
    }
}
