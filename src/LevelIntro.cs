/*
 * Start fades the main camera's CameraFade overlay from opaque black to clear over 3 seconds.
 * FadeToBlack does the reverse.
 */
using UnityEngine;

[System.Serializable]
public class LevelIntro : MonoBehaviour
{
	public virtual void FadeToBlack () 
	{
	((CameraFade) Camera.main.GetComponent(typeof(CameraFade))).SetScreenOverlayColor(new Color(0,0,0,0));
	((CameraFade) Camera.main.GetComponent(typeof(CameraFade))).StartFade(new Color(0,0,0,1), 3.0f);
	}
	
	public virtual void FadeToScreen()
	{
	((CameraFade) Camera.main.GetComponent(typeof(CameraFade))).SetScreenOverlayColor(new Color(0,0,0,1));
	((CameraFade) Camera.main.GetComponent(typeof(CameraFade))).StartFade(new Color(0,0,0,0), 3.0f);
	}
	
	public virtual void Start () 
	{
		FadeToScreen();
	}
}
