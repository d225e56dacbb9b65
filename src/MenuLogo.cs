/*
 * Swaps the GUITexture image to eng when the system language is not Polish.
 */
using UnityEngine;

[System.Serializable]
public class MenuLogo : MonoBehaviour
{
	public Texture2D eng;
	public virtual void Awake () 
	{
	if (Application.systemLanguage != SystemLanguage.Polish)
	(GetComponent(typeof(GUITexture)) as GUITexture).texture = eng;
	
	}
}
