/*
 * Runs the in-level HUD. Update works out the player's progress between the start x and the
 * EndLevel x, eases the hero avatar sizes toward their targets, and rebuilds pc.touch from the
 * touches each frame in the control mode stored under "_sterring". OnGUI draws the score, the hero
 * buttons, a progress strip, the arrow images and a quit button. The quit button opens a yes/no
 * question that nearly stops time and pauses the Timer until it is answered. Hint marks one avatar
 * to grow and bob.
 */
using UnityEngine;

[System.Serializable]
public class HUD : MonoBehaviour
{
	GameController mainscript;
	PlayerController pc;
	
	public bool showUpArrow = true;
	public bool showDownArrow;
	public bool showLeftArrow = true;
	public bool showRightArrow = true;
	
	public bool showKeys = true;
	
	public bool flyingSetup;

	public Texture[] playerAvatar;
	Texture healthImg;
	public Texture waitImg;
	public Texture pixTex;
	public Texture quitImg;
	public Texture yesImg;
	public Texture noImg;
	
	public Texture2D[] sterImg = new Texture2D[4];
	
	public AudioClip[] playerSfx;
	
	public bool quitQuestion;
	int mouseover=-1;
	int lastmouseover=-1;
	float[] avatarSize = new float[5];
	GUIStyle style;
	
	int sterring;
	
	float ourPos;
	float startPos;
	float endPos;
	float levelLong;

	/// <summary>
	/// -1 means no avatar is hinted.
	/// </summary>
	int hinted = -1;
	
	AudioClip boingSfx;
	
	public virtual void Awake () 
	{
	
	sterring = PlayerPrefs.GetInt("_sterring", 0);
	
		mainscript = GameObject.Find("_MainScript").GetComponent(typeof(GameController)) as GameController;
		pc = GameObject.Find("_Player").GetComponent(typeof(PlayerController)) as PlayerController;
	
		startPos = pc.transform.position.x;
		endPos = GameObject.Find("EndLevel").transform.position.x;
		// levelLong is the x distance that progress is measured over.
		levelLong = endPos-startPos;
		

		for (int i = 0; i < 5; i++) avatarSize[i] = 0.1f;
	
	
		Screen.lockCursor = true;
		Screen.lockCursor = false;
    	sterImg[0] = (Texture2D) Resources.Load("left");
    	sterImg[1] = (Texture2D) Resources.Load("right");
    	sterImg[2] = (Texture2D) Resources.Load("down");
    	sterImg[3] = (Texture2D) Resources.Load("up");
    	    	
		boingSfx = (AudioClip) Resources.Load("boing");
		
		pixTex = (Texture) Resources.Load("whiteDot");
		
		healthImg = (Texture) Resources.Load("czas2");
		
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleLeft;
		style.clipping = TextClipping.Overflow;
		if (Screen.width < 800) style.font = (Font) Resources.Load("Fonts/paulinkaPL low");
		else style.font = (Font) Resources.Load("Fonts/paulinkaPL");
		style.normal.textColor = new Color(1.0f, 0.65f, 0, 1);
		
	}
	
	public virtual void Hint(int no)
	{
	if (no != -1) HelpClass.PlayAudioClip2D(boingSfx, 1f, 0.75f);
	hinted = no;	
	}
	
	public virtual void Update()
	{
		
		Vector2 mousepos = new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y);
		// Example: start 0, end 200 and player at x 50 gives 0.25. Positions outside the range
		// clamp to 0 or 1.
		ourPos = Mathf.Clamp01((pc.transform.position.x - startPos)/levelLong);
		mouseover = -1;
		if (!mainscript.inPopCut && mainscript.canChangeHero)
		{
			for (int i = 0; i < 5; i++)
			{
			float size;
			if (i == mainscript.selectedPlayer) size = 0.125f; else size = 0.1f;
			// The hinted size of 0.15 overrides the 0.125 of the selected hero. Lerp with
			// deltaTime*5 eases toward it over several frames.
			if (i == hinted) size = 0.15f;
			avatarSize[i] = Mathf.Lerp(avatarSize[i], size, Time.deltaTime*5);
			}
		}
		
		// The touch input is cleared every frame, so a control only stays on while a touch is
		// still over it.
		pc.touch.HorizontalInput = 0;
		pc.touch.DownButton = false;
		pc.touch.JumpButton = false;
		if (sterring == 0)
		{
		foreach ( Touch touch in Input.touches)
		{
			mousepos = touch.position;
			mousepos.y = Screen.height - mousepos.y;
			
			if (showLeftArrow)
			if (HelpClass.ScrRectCenter(0.1f,0.87f,0.14f).Contains(mousepos))
				pc.touch.HorizontalInput = -1;
				
			if (showRightArrow)
			if (HelpClass.ScrRectCenter(0.25f,0.87f,0.14f).Contains(mousepos))
				pc.touch.HorizontalInput = 1;
				
			if (showDownArrow)
			if (HelpClass.ScrRectCenter(0.75f,0.87f,0.14f).Contains(mousepos))
				pc.touch.DownButton = true;
				
			if (showUpArrow)
			if (HelpClass.ScrRectCenter(0.9f,0.87f,0.14f).Contains(mousepos))
				pc.touch.JumpButton = true;
				
			// In the flying setup the left-arrow spot also acts as down, so one touch there can
			// set both down and left.
			if (flyingSetup)
			if (HelpClass.ScrRectCenter(0.1f,0.87f,0.14f).Contains(mousepos))
				pc.touch.DownButton = true;
				
				
		}
		}
		if (sterring == 1)
		{
		foreach ( Touch touch in Input.touches)
		{
		// Mode 1 only counts touches in the middle 60% of the height. The outer 30% on each side
		// steers, and the last touch checked wins. Jump needs the second tap of a double tap.
		if (touch.position.y > Screen.height*0.2f)
		if (touch.position.y < Screen.height*0.8f)
		{
			if (touch.position.x > Screen.width*0.7f) pc.touch.HorizontalInput = 1;
			if (touch.position.x < Screen.width*0.3f) pc.touch.HorizontalInput = -1;
				
			if (showUpArrow)
			if (touch.phase == TouchPhase.Began)
			if (touch.tapCount >= 2) pc.touch.JumpButton = true;
				
		}	
		}
		}
		
		
	}
	
	void OnGUI()
	{
		if (mainscript.inPopCut) return;
		if (!quitQuestion)
		{
		if (mainscript.showScore)
		GUI.Label(HelpClass.ScrRectCenter(0.25f,0.07f,0.05f), mainscript.score, style);
		GUI.depth = 0;
		float alpha = 1;
		Color bgcolor = GUI.backgroundColor;
		bgcolor = new Color(bgcolor.r, bgcolor.g, bgcolor.b, alpha);
			GUI.backgroundColor = bgcolor;
		
		
		
		if (mainscript.canChangeHero)
		{
		for (int i = 0; i < 5; i++)
		{
		float size = 0.05f;
		// This value goes in as the y position, so the hinted avatar bobs between 0.05 and 0.075
		// of the screen height.
		if (i == hinted) size = 0.05f +Mathf.Abs(Mathf.Sin(Time.time*5)*0.025f);
			alpha = 0;
			// A zero background alpha leaves only the avatar texture visible on each button.
			GUI.backgroundColor = new Color(GUI.backgroundColor.r, GUI.backgroundColor.g, GUI.backgroundColor.b, alpha);
			// Buttons sit 0.115 of the width apart starting from 0.48, so the fifth is at 0.94.
			if (GUI.Button(HelpClass.ScrRectCenter(0.48f+0.115f*i, size, avatarSize[i]),playerAvatar[i])) mainscript.ChangePlayer(i, false, true);
		}
		}
		if (mainscript.showScore)
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.185f, 0.07f, 0.05f, 0.05f), healthImg);
		
		
		GUI.color = new Color(0,0,0,0.25f);
		// A dim strip across the top edge with a red marker at ourPos shows the level progress.
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.5f,0.005f,1,0.01f), pixTex);
		GUI.color = Color.red;
		GUI.DrawTexture(HelpClass.ScrRectCenter(ourPos,0.005f,0.01f,0.01f), pixTex);
		
		GUI.color = Color.white;
		if (showKeys && sterring == 0)
		{
		if (showLeftArrow)
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.1f,0.87f,0.11f), sterImg[0]);
		if (showRightArrow)
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.25f,0.87f,0.11f), sterImg[1]);
		if (showDownArrow)
		if (!flyingSetup)
			GUI.DrawTexture(HelpClass.ScrRectCenter(0.75f,0.87f,0.11f), sterImg[2]);
		if (showUpArrow)
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.9f,0.87f,0.11f), sterImg[3]);
		
		if (flyingSetup)
			GUI.DrawTexture(HelpClass.ScrRectCenter(0.1f,0.87f,0.11f), sterImg[2]);
		}
		
		}
		
		if (quitQuestion)
		{
		GUI.color = new Color(0,0,0,0.5f);
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.5f,0.5f,1,1), pixTex);
		}
		GUI.color = Color.white;
		float alphaN = 0;
		Color bgcolorN = GUI.backgroundColor;
			bgcolorN = new Color(bgcolorN.r, bgcolorN.g, bgcolorN.b, alphaN);
			GUI.backgroundColor = bgcolorN;
			
			if (!quitQuestion)
			{
			if (GUI.Button(HelpClass.ScrRectCenter(0.05f,0.05f,0.075f), quitImg))
			{
			quitQuestion = true;
			mainscript.NotMove();
			// A tiny timeScale rather than 0 nearly freezes movement while OnGUI keeps handling
			// the yes/no buttons.
			Time.timeScale = 0.0001f;
			(GameObject.Find("_MainScript").GetComponent(typeof(Timer)) as Timer).PauseTimer(true);
			}
			} else
			{
			// Yes restores time and the Timer before loading "gamemenu". No restores them and play
			// resumes.
			if (GUI.Button(HelpClass.ScrRectCenter(0.40f,0.5f,0.2f), yesImg))
			{
			Time.timeScale = 1;
			(GameObject.Find("_MainScript").GetComponent(typeof(Timer)) as Timer).PauseTimer(false);
			Application.LoadLevel("gamemenu");
			menustars.goInLevels = true;
			}
			if (GUI.Button(HelpClass.ScrRectCenter(0.6f,0.5f,0.2f), noImg))
			{
			quitQuestion = false;
			(GameObject.Find("_MainScript").GetComponent(typeof(Timer)) as Timer).PauseTimer(false);
			Time.timeScale = 1;
			mainscript.Move();
			}
	
			}	
			
		lastmouseover = mouseover;
	}
}
