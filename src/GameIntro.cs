/*
 * Splash sequence: forces fullscreen, fades the main camera in from black over 2 seconds, and
 * DoMagic steps scr_no, which OnGUI turns into textures. Value 2 shows tex1 for about 4 seconds, 3
 * shows tex2 for about 4 seconds, then "gamemenu" loads. LL fades to black over 2 seconds and
 * loads the menu after 1.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameIntro : MonoBehaviour {
	public Texture tex1;
	public Texture tex2;
	public Texture tex3;
	public Texture tex4;
	public Texture tex5;
	public Texture tex6;
	public AudioClip s1;
	public AudioClip s2;
	public int scr_no = 1;
	public CameraFade cf;
	
	public virtual void  Awake ()   {
		Screen.fullScreen = true;
	}
	
	public virtual void  Start ()   {
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 1));
		cfd.StartFade (new Color (0, 0, 0, 0), 2f);
		StartCoroutine (DoMagic ());
	}
	
	public virtual IEnumerator  LL ()   {
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 0));
		cfd.StartFade (new Color (0, 0, 0, 1), 2f);
		yield return new WaitForSeconds (1f);
		Application.LoadLevel ("gamemenu");
	}
	
	public virtual void  Update ()   {
	}
	
	public virtual IEnumerator  DoMagic ()   {
		Debug.Log ("A");
		// scr_no starts at 1, which OnGUI ignores, so nothing is drawn until after this first
		// yield.
		yield return typeof(WaitForEndOfFrame);
		scr_no = 2;
		Debug.Log ("b");
		yield return new WaitForSeconds (4f);
		yield return typeof(WaitForEndOfFrame);
		scr_no = 3;
		Debug.Log ("c");
		yield return new WaitForSeconds (4f);
		scr_no = 4;
		yield return typeof(WaitForEndOfFrame);
		Debug.Log ("d");
		Application.LoadLevel ("gamemenu");
		Debug.Log ("e");
	}
	
	/// <summary>
	/// Only values 2 and 3 draw anything, each scaled to fit the whole screen.
	/// </summary>
	public virtual void  OnGUI ()   {
		if (scr_no == 2)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex1, ScaleMode.ScaleToFit, false, 0);
		if (scr_no == 3)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex2, ScaleMode.ScaleToFit, false, 0);
	}
	
	public virtual void  Main ()   {
	}
}
