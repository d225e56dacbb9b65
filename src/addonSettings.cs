/*
 * A GUI with level-select buttons that also resets the "_sterring" pref.
 */
using UnityEngine;

public class addonSettings : MonoBehaviour {
	/// <summary>
	/// OnGUI runs on every GUI event, so the pref is written and saved on each pass.
	/// </summary>
	public void OnGUI () {
		// sterring
		SetSterring(0);
		
		// Resets the GUI tint so the buttons draw in white.
		GUI.color = Color.white;
		
		// level selection
		if (GUI.Button(HelpClass.ScrRectCenter(0.1f,0.1f,0.075f,0.075f),"0"))
			Application.LoadLevel("level0");
		// The buttons sit in a row, with the first ScrRectCenter argument growing by 0.1 per
		// button. Each button loads the scene "levelN" matching its label.
		if (GUI.Button(HelpClass.ScrRectCenter(0.2f,0.1f,0.075f,0.075f),"1"))
			Application.LoadLevel("level1");
		if (GUI.Button(HelpClass.ScrRectCenter(0.3f,0.1f,0.075f,0.075f),"2"))
			Application.LoadLevel("level2");
		if (GUI.Button(HelpClass.ScrRectCenter(0.4f,0.1f,0.075f,0.075f),"3"))
			Application.LoadLevel("level3");
		if (GUI.Button(HelpClass.ScrRectCenter(0.5f,0.1f,0.075f,0.075f),"4"))
			Application.LoadLevel("level4");
		if (GUI.Button(HelpClass.ScrRectCenter(0.6f,0.1f,0.075f,0.075f),"5"))
			Application.LoadLevel("level5");
		if (GUI.Button(HelpClass.ScrRectCenter(0.7f,0.1f,0.075f,0.075f),"6"))
			Application.LoadLevel("level6");
		if (GUI.Button(HelpClass.ScrRectCenter(0.8f,0.1f,0.075f,0.075f),"7"))
			Application.LoadLevel("level7");
		
	}
	
	public void SetSterring(int no){
		// Save writes the value to storage straight away.
		PlayerPrefs.SetInt("_sterring" , no );
		PlayerPrefs.Save();
	}
}
