/*
 * Scrolls the "_MainTex" offset of one material slot. Each axis adds its speed times the frame
 * time, so the texture drifts at a steady rate.
 */
using UnityEngine;

public class SM_UVScroller : MonoBehaviour {
	public int targetMaterialSlot;
	public float speedY = 0.5f;
	public float speedX;
	
	
	private float timeWentX;
	private float timeWentY;

	public void Start () {
	
	}
	
	public void Update () {
	timeWentY+=Time.deltaTime*speedY;
	timeWentX+=Time.deltaTime*speedX;
	
	renderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
	}
}
