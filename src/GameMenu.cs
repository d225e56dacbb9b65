/*
 * Fades the main camera in from opaque black to clear over three seconds when the menu scene
 * starts.
 */
using UnityEngine;
using System;

[Serializable]
public class GameMenu : MonoBehaviour {
	public Texture bg;
	public bool loadgame;
	public int scr_no = 1;
	public CameraFade cf;
	
	public virtual void  Start ()   {
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 1));
		cfd.StartFade (new Color (0, 0, 0, 0), 3f);
	}
	
	public virtual void  Main ()   {
	}
}
