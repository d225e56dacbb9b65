/*
 * Runs a one-time pop-up cutscene when the player walks into the trigger. OnTriggerEnter switches
 * the hero if forced, can stop the clock, blocks input, waits delay, then hides the HUD and
 * cursor, blurs and zooms the camera, plays the sound with music muted, and turns on the image
 * overlay. OnGUI draws that overlay each frame from the parts' UV rectangles over a black
 * backdrop, while RunCutsceneRoutine steps through the parts on a timer. The fields sleep and off
 * carry state between these three methods.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CutPopUpTrigger : MonoBehaviour
{
    public AudioClip sfx;   
    public Texture2D img;   
    public float delay = 0;

    public int forceHero = -1;

    public bool used = false;

    private bool sleep = true;
    private bool off = false;

    private bool sfxPlayed = false;

    private bool showImg = false;

    private float alpha = 0;
    private float blackalpha = 0;
    private AudioSource soundsrc;

    public bool fadeToBlack = false;
    public bool dontFadeOut = false;

    public bool stopClock = true;

    GameController mainscript;

    public CutParts[] parts;

    private int cur_part;

    public GameObject enableGameObject;

    public float a = 1.0f;
    public float b = 3.0f;
    public float c = 1.0f;

    Texture2D m_FadeTexture;
   GUIStyle m_BackgroundStyle = new GUIStyle();

    void Awake()
    {
        // Every part's display time is overwritten to 2 seconds, so values set in the inspector
        // have no effect.
        foreach (CutParts cp in parts)
            cp.time = 2;

        // An object named "_MainScript" with a GameController must exist when this trigger awakes.
        mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));

        // A 1x1 black texture serves as a stretchable background for the full-screen labels in
        // OnGUI.
        m_FadeTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        m_FadeTexture.filterMode = FilterMode.Point;
        m_FadeTexture.SetPixel(0, 0, Color.black);
        m_FadeTexture.Apply();

        m_BackgroundStyle.normal.background = m_FadeTexture;
    }

  IEnumerator RunCutsceneRoutine()
    {
        // Waits each part's time in turn, so N parts take 2N seconds after Awake.
        for (cur_part = 0; cur_part < parts.Length; cur_part++)
        {

            yield return new WaitForSeconds(parts[cur_part].time);
        }

        // Without a sound the routine marks the cutscene as finished once the parts run out.
        if (!sfx)
            off = true;
  
    }





  void OnGUI()
    { 
        if (fadeToBlack)
        {
            float backgroundAlpha = blackalpha;

            // GUI.color's alpha tints every GUI draw that follows in this OnGUI call.
            Color c = GUI.color;
            c.a = backgroundAlpha;
            GUI.color = c;

            // The rectangle overhangs the screen on all sides so no edge stays uncovered.
            GUI.Label(new Rect(-10, -10, Screen.width + 100, Screen.height + 100), m_FadeTexture, m_BackgroundStyle);

        }

        if (showImg && !used)
        {
             
          // A half-transparent black backdrop goes under the image parts.
          float backgroundAlpha = 0.5f; 
            
          
          Color c = GUI.color;
          c.a = backgroundAlpha;
          GUI.color = c;

            // BLACK BACKGROUND MEH
            GUI.Label(new Rect(-10, -10, Screen.width + 100, Screen.height + 100), m_FadeTexture, m_BackgroundStyle);

            

          for (int i = 0; i < parts.Length; i++)
          {

              // Each part's own alpha is multiplied by the shared alpha field.
              float partAlpha = parts[i].alpha * alpha;
              Color ca = GUI.color;
              ca.a = partAlpha;
              GUI.color = ca;


              float aspect = 5.0f / 4.0f;
              // The image area is a 5:4 box as tall as the screen, centred horizontally; at
              // 1920x1080 it is 1350 wide, so co_x is 285.
              float co_x = (Screen.width - Screen.height * aspect) * 0.5f;
              // The box spans the full screen height, so the vertical offset works out to zero.
              float co_y = (Screen.height - Screen.height) * 0.5f;

              // The group clips drawing to the part's rectangle: uv.x and uv.y give its offset and
              // uv.z and uv.w its size, as fractions of the 5:4 box.
              GUI.BeginGroup(new Rect(co_x + parts[i].uv.x * Screen.height * aspect, co_y + parts[i].uv.y * Screen.height, parts[i].uv.z * Screen.height * aspect, parts[i].uv.w * Screen.height));
              // Drawing the whole image at the negative offset lines the part's region of it up
              // with the clipped group; for example, uv (0.5, 0, 0.5, 1) shows the right half.
              GUI.DrawTexture(new Rect(-parts[i].uv.x * Screen.height * aspect, -parts[i].uv.y * Screen.height, Screen.height * aspect, Screen.height), img, ScaleMode.ScaleToFit, true, 0);
              GUI.EndGroup();
          }

        }
    }


    IEnumerator OnTriggerEnter(Collider other)
    {
        // sleep is cleared below, so only the first player entry gets past this check.
        if (used) yield break;
        if (!sleep) yield break;


        if (other.tag == "Player")
        {
            // -1 keeps the current hero.
            if(forceHero != -1)
                mainscript.ChangePlayer(forceHero, false, false);


            if (stopClock)
                mainscript.SleepTime(true);

            sleep = false;


            mainscript.inPopCut = true;
            mainscript.InternalChangeBlock(true);


            ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(false);

                yield return new WaitForSeconds(delay);


                 if (off) yield break;

            ((HUD)Camera.main.GetComponent(typeof(HUD))).enabled = false;
            ((GoodieHUD)GameObject.Find("_MainScript").GetComponent(typeof(GoodieHUD))).enabled = false;
            ((CustomCursor)GameObject.Find("_MainScript").GetComponent(typeof(CustomCursor))).enabled = false;

            ((CameraScript)Camera.main.GetComponent(typeof(CameraScript))).BlurScreen(true);
            ((CameraScript)Camera.main.GetComponent(typeof(CameraScript))).SetZoom(0.5f);
            ((CameraScript)Camera.main.GetComponent(typeof(CameraScript))).CenterHero(true);

            // Music volume is set to zero while the clip plays and is restored only in the branch
            // below.
            if (sfx)
            {
                ((SoundController)GameController.musicGO.GetComponent(typeof(SoundController))).SetNormalizedVolume(0);
                soundsrc = HelpClass.PlayAudioClip2D(sfx, 1f, 0.8f);
                sfxPlayed = true;
            }

            if ( img )
            {
                // showImg makes OnGUI start drawing the overlay from the next GUI pass.
                showImg = true;
               StartCoroutine(RunCutsceneRoutine());
            }

            // Only this branch gives control back, after the clip; with no sound the player, HUD and
            // camera stay as set above.
            if (sfx && img)
            {
                print("cut " + sfx.length + " " + sfx.name);
                // Control is handed back when the clip ends, not when the parts finish.
                yield return new WaitForSeconds(sfx.length);
            
                if (off) yield break;

                // off marks the cutscene as finished for the checks above.
                off = true;

                mainscript.inPopCut = false;

                ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(true);
                mainscript.InternalChangeBlock(false);

                ((SoundController)GameController.musicGO.GetComponent(typeof(SoundController))).SetNormalizedVolume(1f);

                ((CameraScript)Camera.main.GetComponent(typeof(CameraScript))).BlurScreen(false);
                ((CameraScript)Camera.main.GetComponent(typeof(CameraScript))).SetZoom(1f);

                ((CameraScript)Camera.main.GetComponent(typeof(CameraScript))).CenterHero(false);
            }
        }
    }
}
