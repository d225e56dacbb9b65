/*
 * Five narrated slides that crossfade rather than cut. DoMagic plays s1 to s5 and advances scr_no
 * after each clip's length. Update raises the current slide's entry in alpha and lowers the
 * others, and OnGUI draws all five textures with those alphas. After the last clip the camera
 * fades to black and "level0" loads; Escape loads it at once, and any new touch starts LL.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameStory : MonoBehaviour {
	public Texture tex1;
	public Texture tex2;
	public Texture tex3;
	public Texture tex4;
	public Texture tex5;
	public AudioClip s1;
	public AudioClip s2;
	public AudioClip s3;
	public AudioClip s4;
	public AudioClip s5;
	public int scr_no = 1;
	/// <summary>
	/// Must hold at least five entries, since scr_no reaches 5 and OnGUI reads alpha[4].
	/// </summary>
	public float[] alpha;
	public CameraFade cf;
	
	public virtual void  Start ()   {
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 1));
		cfd.StartFade (new Color (0, 0, 0, 0), 3f);
		StartCoroutine (DoMagic ());
	}
	
	public virtual IEnumerator  LL ()   {
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 0));
		cfd.StartFade (new Color (0, 0, 0, 1), 2f);
		yield return new WaitForSeconds (1f);
		Application.LoadLevel ("level0");
	}
	
	public virtual void  Update ()   {

			// The current slide gains 1 alpha per second, so a crossfade takes about one second:
			// 60 frames at 60 fps.
			alpha[scr_no - 1] += Time.deltaTime;

			for (int a = 0; a < alpha.Length; a++)
			{
				
				// Clamping runs before the decrement, so an entry can sit just below 0 for one
				// frame before the next clamp.
				alpha[a] = Mathf.Clamp01 (alpha[a]);
				if (a == scr_no - 1)
					continue;
				alpha[a] -= Time.deltaTime;
			}
		
		
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.LoadLevel ("level0");
		// Each touch that begins starts another LL coroutine.
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
				StartCoroutine (LL ());
		}
	}
	
	public virtual IEnumerator  DoMagic ()   {
		HelpClass.PlayAudioClip2D (s1, 1, 1);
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
		scr_no = 5;
		HelpClass.PlayAudioClip2D (s5, 1, 1);
		yield return new WaitForSeconds (s5.length);
		var cfd = (CameraFade)Camera.main.GetComponent(typeof(CameraFade));
		cfd.SetScreenOverlayColor (new Color (0, 0, 0, 0));
		cfd.StartFade (new Color (0, 0, 0, 1), 3f);
		yield return new WaitForSeconds (2);
		Application.LoadLevel ("level0");
	}
	
	public virtual void  OnGUI ()   {

			// Later textures draw on top of earlier ones, and GUI.color keeps alpha[4] after the
			// method returns.
			var color = GUI.color;
			color.a = alpha[0];
			GUI.color = color;
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex1, ScaleMode.ScaleToFit, false, 0);

			color = GUI.color;
			color.a = alpha[1];
			GUI.color = color;
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex2, ScaleMode.ScaleToFit, false, 0);

			color = GUI.color;
			color.a = alpha[2];
			GUI.color = color;
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex3, ScaleMode.ScaleToFit, false, 0);

			color = GUI.color;
			color.a = alpha[3];
			GUI.color = color;
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex4, ScaleMode.ScaleToFit, false, 0);

			color = GUI.color;
			color.a = alpha[4];
			GUI.color = color;
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), tex5, ScaleMode.ScaleToFit, false, 0);
	}
	
	public virtual void  Main ()   {
	}
}
