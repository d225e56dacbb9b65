/*
 * Handles a click on a menu object. The click first toggles the assigned objects, then runs every
 * action whose flag is set, in source order, so one object can combine several actions. Scene
 * changes go through LL, which fades to black and loads after one second. Settings actions flip
 * PlayerPrefs values and then send "Make" to the "_SoundInit" object.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class GUIAction : MonoBehaviour {


	public bool exit = false;
    public bool newgame = false;
    public bool mainscreen = false;
    public bool diff = false;
    public bool kont = false;
    public bool question = false;
    public bool rest = false;
    public bool loadcredits = false;

    public bool loadzajawka = false;
    public bool loadgamemenu = false;

    public bool goInLevels = false;

    public bool soundOff = false;
    public bool musicOff = false;


    public bool loadLevel = false;
    public string loadName;
    public bool cart = false;


    public bool checkIAP1 = false;

    public bool soundSettings = false;

    public GameObject wylacz;
    public GameObject wylacz2;
    public GameObject wlacz;

    public GameObject obj;

    public bool loading = false;

 public virtual IEnumerator LL(string name)
 {
     // loading turns repeated clicks during the fade into no-ops; nothing here clears it.
     if (loading) yield break;
     loading = true;

     ((CameraFade)Camera.main.GetComponent(typeof(CameraFade))).SetScreenOverlayColor(new Color(0, 0, 0, 0));
     ((CameraFade)Camera.main.GetComponent(typeof(CameraFade))).StartFade(new Color(0, 0, 0, 1), 2);
     yield return new WaitForSeconds(1f);
     // The load happens one second into the fade.
     Application.LoadLevel(name);
	}

 /// <summary>
 /// Does the same as LL but loads the scene by build index.
 /// </summary>
 public virtual IEnumerator LLn(int name)
 {
     if (loading) yield break;
     loading = true;

     ((CameraFade)Camera.main.GetComponent(typeof(CameraFade))).SetScreenOverlayColor(new Color(0, 0, 0, 0));
     ((CameraFade)Camera.main.GetComponent(typeof(CameraFade))).StartFade(new Color(0, 0, 0, 1), 2);
     yield return new WaitForSeconds(1f);
		Application.LoadLevel(name);
	}

    public virtual void OnMouseTouch()
    {

    }

    public virtual void OnMouseDown()
    {
        // Each toggle target is optional and is checked for null first.
        if (wlacz)
            wlacz.SetActiveRecursively(true);

        if (wylacz)
            wylacz.SetActiveRecursively(false);

        if (wylacz2)
            wylacz2.SetActiveRecursively(false);

        if (exit)
        {
			print("exit");
            Application.Quit();
        }

        if (loadLevel)
        {
            // When the component is disabled, this return skips the loadLevel action and every
            // action after it; the toggles above have already run.
            if (!enabled)
                return;

            // With checkIAP1 set, loadLevel does nothing here.
            if( !checkIAP1 )
                StartCoroutine(LL(loadName));
        }

        if (newgame)
        {
            // Repeats the toggles above, but without null checks, so newgame needs both wlacz and
            // wylacz assigned.
            wlacz.SetActiveRecursively(true);
            wylacz.SetActiveRecursively(false);
        }

        if (mainscreen)
        {
           
            wylacz.SetActiveRecursively(false);
        }

        if (diff)
        {
            // Flips "d" between 0 and 1; a missing key reads as 0, so the first click stores 1.
            if (PlayerPrefs.GetInt("d") == 0)
            {
                PlayerPrefs.SetInt("d", 1);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt("d", 0);
                PlayerPrefs.Save();
            }

            GameObject.Find("_SoundInit").SendMessage("Make");
        }


        if (soundOff)
        {
            // Any stored value other than 100 counts as off, so a click from 0 or 50 sets 100.
            if (PlayerPrefs.GetInt("volume", 100) == 100)
            {
                PlayerPrefs.SetInt("volume", 0);
                PlayerPrefs.Save();

                // AudioListener.volume runs from 0 to 1, so the stored 100 maps to 1.
                AudioListener.volume = 0;
            }
            else
            {
                PlayerPrefs.SetInt("volume", 100);
                PlayerPrefs.Save();

                AudioListener.volume = 1;
            }

            GameObject.Find("_SoundInit").SendMessage("Make");
        }

        

        if (musicOff)
        {
            // Only the stored music setting flips here; no audio is changed directly.
            if (PlayerPrefs.GetInt("music", 100) == 100)
            {
                PlayerPrefs.SetInt("music", 0);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt("music", 100);
                PlayerPrefs.Save();
     
            }

            GameObject.Find("_SoundInit").SendMessage("Make");
        }

        if (soundSettings)
            if (obj.active)
                obj.SetActiveRecursively(false);
            else
                obj.SetActiveRecursively(true);

        if (rest)
            StartCoroutine(LL(Application.loadedLevelName));

        // Loads the level that EndLevelTrigger saved.
        if (kont)
            StartCoroutine(LL(PlayerPrefs.GetString("levelName")));


        if (cart)
            GameObject.Find("IAP").SendMessage("Restore");

        if (loadcredits)
            StartCoroutine(LL("credits"));


        if (loadzajawka)
            StartCoroutine(LL("zajawka"));


        if (loadgamemenu)
        {
            StartCoroutine(LL("gamemenu"));
            // LL only yields before loading, so this flag is set before the gamemenu scene loads.
            if (goInLevels)
                menustars.goInLevels = true;
            else
                menustars.goInLevels = false;
        }
    }

  
}
