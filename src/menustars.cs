/*
 * Shows the level-select picture and earned stars for eight levels from PlayerPrefs. It uses the
 * "levelsUnlocked" and "l{j}d{0|1}s" keys that starsScript writes.
 */
using UnityEngine;

[System.Serializable]
public class _star   {
	/// <summary>
	/// Three star objects per level: index 0 is the first star and index 2 the third.
	/// </summary>
	public GameObject[] star;
	public _star(){
		star = new GameObject[3];
	}
} 
	

public class menustars : MonoBehaviour {

	[System.NonSerialized]
	public static bool goInLevels = false;
	public _star[] lvl;
	
	public GUITexture[] pic;
	public Texture2D[] lockedPic;
	public Texture2D[] unlockecPic;
	
	/// <summary>
	/// Sizes every array for eight levels.
	/// </summary>
	public menustars () {
		lvl = new _star[8];
		pic = new GUITexture[8];
		
		lockedPic = new Texture2D[8];
		unlockecPic = new Texture2D[8];
	}
	
	public void Unlock(){
		Debug.Log("Unlock Pic");
		// Level 0 through 2 pictures are left as they are.
		for (int i=3 ; i<8 ; i++)
			pic[i].texture=unlockecPic[i];
	}
	
	public void OnEnable () {
		// Level 0 is never locked. For example, levelsUnlocked 4 locks pictures 5 to 7 and turns
		// off their GUIAction.
		for (int i=1; i<8; i++)
			if (PlayerPrefs.GetInt("levelsUnlocked" ,0) < i){
				pic[i].texture = lockedPic[i];
				((GUIAction)pic[i].GetComponent(typeof(GUIAction))).enabled=false;
			}
			
		int j = 0;
		int level;
		// The difficulty pref picks the d0 or d1 key set.
		if (PlayerPrefs.GetInt("d" , 0) == 0 ){
			for ( j = 0; j< 8; j++ ){	
				level = PlayerPrefs.GetInt( "l" + j + "d0s" , 0 );
				// Star k is shown when more than k stars are stored: 2 stored shows stars 0 and 1
				// and hides star 2.
				if ( level > 2 ){
					lvl[j].star[2].active = true;
				}else {
					lvl[j].star[2].active = false;
				}
				
				if ( level > 1 ){
					lvl[j].star[1].active = true;
				}else {
					lvl[j].star[1].active = false;
				}
				
				if ( level > 0 ){	
					lvl[j].star[0].active = true;
				}else {
					lvl[j].star[0].active = false;
				}
			}		
		}else{
			for ( j = 0; j< 8; j++ ){	
				level=PlayerPrefs.GetInt( "l" + j + "d1s" , 0 );
				
				if ( level > 2 ){
					lvl[j].star[2].active = true;
				}else { 
					lvl[j].star[2].active = false;
				}
				
				if ( level > 1 ){
					lvl[j].star[1].active = true;
				}else { 
					lvl[j].star[1].active = false;
				}
				
				if ( level > 0 ){	
					lvl[j].star[0].active = true;
				}else { 
					lvl[j].star[0].active = false;
				}
			}	
		
		}
		
	}	
}
