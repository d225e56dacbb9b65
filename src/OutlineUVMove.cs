/*
 * Scrolls the horizontal offset of a named texture on the renderer's material. With "around" the
 * offset grows without limit; with "wave" it bounces between 0 and scrollLenght, and if both are
 * on, wave is applied last and wins.
 */
using UnityEngine;

[System.Serializable]
public class OutlineUVMove : MonoBehaviour {
	public float scrollSpeed = 0.05f;
	public float scrollLenght = 0.1f;
	public string texname = "_MainTex2";
	public bool around = false;
	public bool wave = true;
	
	private float offset;
	
	public void Update () {
		if(around){
			offset = Time.time * scrollSpeed;
			renderer.material.SetTextureOffset (texname, new Vector2(offset, 0));
		}
		
		if(wave){
			// With a speed of 0.05 and a length of 0.1, the offset reaches 0.1 after 2 seconds and
			// is back at 0 after 4.
			offset = Mathf.PingPong(Time.time * scrollSpeed, scrollLenght);
			renderer.material.SetTextureOffset (texname, new Vector2(offset, 0));
		}
	}
}
