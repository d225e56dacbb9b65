/*
 * Update asks to load the "story" scene every frame. Awake starts Go, which sets go after one
 * second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovieScript : MonoBehaviour
{
	public Texture aTexture;
	public Texture bTexture;
	public int scr_no = 1;
	public bool loadgame;
	public bool helpscreen;
	
	public GUISkin skin;
	
	public bool go;
	
	public IEnumerator Go()
	{
	yield return new WaitForSeconds(1);
	go = true;
	}
	
	public virtual void Awake () 
	{
	StartCoroutine(Go());
	}
	
	public virtual void Update () 
	{
	Application.LoadLevel("story");	
	}
	
	public virtual void OnGUI()
	{
	
	}
}
