/*
 * Start clears showCursor and sets the system cursor to its inverse, visible, recording the state
 * in curShowCursor.
 */
using UnityEngine;

//custom cursor
public class CustomCursor : MonoBehaviour
{
	public Texture2D CursorTex;
	
	private GameController mainscript;
	
	public bool showCursor=true;
	
	public bool dontHide;
	
	
	private bool curShowCursor;
	
	private float timer;
	
	public int cursorSizeX=32;
	public int cursorSizeY=32;
	
	public float alpha;
	
	
	void Start () {
		//hide default, and use this
		showCursor = false;
		
		Screen.showCursor = !showCursor;
		
		curShowCursor = showCursor;
		
	}
	
	
}
