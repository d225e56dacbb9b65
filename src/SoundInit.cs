/*
 * Applies the stored sound, music and difficulty settings at startup and sets the matching icon
 * textures.
 */
using UnityEngine;

public class SoundInit : MonoBehaviour {
	
	public GUITexture icon;
	public GUITexture iconMusic;
	public GUITexture iconDiff;
	public Texture[] icons;
	
	// Use this for initialization
	public void Awake () {
		// Calling Make again reapplies the current prefs.
		Make();
	}
	
	public void Make(){
		// The default 100 counts as "on". Icons 0 and 1 are sound on and off, 4 and 5 are music,
		// and 2 and 3 are difficulty.
		if ( PlayerPrefs.GetInt("volume",100)==100){
			AudioListener.volume=1;
			if (icon)
				icon.texture=icons[0];
		}else{
			AudioListener.volume=0;
			if (icon)
				icon.texture=icons[1];
		}
		
		if ( PlayerPrefs.GetInt("music",100)==100){
			if (iconMusic)
				iconMusic.texture=icons[4];
			// Only acts if a "Music" object exists in the scene.
			if ( GameObject.Find("Music"))
				GameObject.Find("Music").audio.volume=100;
		}else{
			if (iconMusic)
				iconMusic.texture=icons[5];
			if ( GameObject.Find("Music"))
				GameObject.Find("Music").audio.volume=0;
		}
		
		if (PlayerPrefs.GetInt("d",0)==0){
			if (iconDiff)
				iconDiff.texture=icons[2];
		}else{
			if (iconDiff)
				iconDiff.texture=icons[3];
		}
	
		
	}
}
