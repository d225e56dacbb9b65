/*
 * Plays four narrated slides. DoMagic plays s1 to s4 in turn and waits each clip's length before
 * advancing scr_no, which OnGUI maps to tex1 to tex4. After the last clip it fades to black over 3
 * seconds and, 2 seconds in, loads "gamemenu" and resets the saved "level" to 0. Pressing Escape
 * leaves the same way at once.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameOutro : MonoBehaviour {
	public Texture tex1;
	public Texture tex2;
	public Texture tex3;
	public Texture tex4;
	public AudioClip s1;
	public AudioClip s2;
	public AudioClip s3;
	public AudioClip s4;
	public int scr_no = 1;
	public CameraFade cf;
	
	public virtual void  Start ()   {
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 1));
		cfd.StartFade (new Color (0, 0, 0, 0), 3f);
		StartCoroutine (DoMagic ());
	}
	
	public virtual void  Update ()   {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel ("gamemenu");
			// Both exit paths write the same reset, so the saved "level" is 0 however the outro
			// ends.
			PlayerPrefs.SetInt ("level", 0);
			PlayerPrefs.Save();
		}
	}
	
	public virtual IEnumerator  DoMagic ()   {
		HelpClass.PlayAudioClip2D (s1, 1, 1);
		// Each slide lasts exactly its clip's length, so every clip must be assigned.
		yield return new WaitForSeconds (s1.length);
		scr_no = 2;
		HelpClass.PlayAudioClip2D (s2, 1, 1);
		yield return new WaitForSeconds (s2.length);
		scr_no = 3;
		HelpClass.PlayAudioClip2D (s3, 1, 1);
		yield return new WaitForSeconds (s3.length);
		scr_no = 4;
		HelpClass.PlayAudioClip2D (s4, 1, 1);
		yield return new WaitForSeconds (s4.length);
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 0));
		cfd.StartFade (new Color (0, 0, 0, 1), 3f);
		// The scene loads 2 seconds into a 3-second fade.
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("gamemenu");
		PlayerPrefs.SetInt ("level", 0);
		PlayerPrefs.Save();
	}
	
	public virtual void  OnGUI ()   {
		if (scr_no == 1)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex1, ScaleMode.ScaleToFit, false, 0);
		if (scr_no == 2)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex2, ScaleMode.ScaleToFit, false, 0);
		if (scr_no == 3)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex3, ScaleMode.ScaleToFit, false, 0);
		if (scr_no == 4)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex4, ScaleMode.ScaleToFit, false, 0);
	}
	
	public virtual void  Main ()   {
	}
}
