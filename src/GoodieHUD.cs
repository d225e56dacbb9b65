/*
 * Counts the scene objects that carry each tag in goodieTag and draws a row of icons for the first
 * tag, showing how many of its objects have been removed. It also picks the object nearest the
 * player and sets the isVisible flag on its LocatorHUD. Awake takes the starting counts and fixes
 * how many icons there are. After that, Update refreshes goodieAmount and looks for a new target
 * at most once every updateTime seconds, and OnGUI and HaveAllGoodies read those counts.
 * ShakeGoodie runs as a coroutine and makes the unfilled icons flash for five seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoodieHUD : MonoBehaviour
{
	public bool show = true;
	public bool nocompass;
	GameController mainscript;
	public Texture[] goodieTex;
	public string[] goodieTag;
	public int[] goodieAmount;
	Texture kompasBG;
	public GameObject[] goodieGO;
	public int goodieLength;
	public float updateTime = 1;
	public float lastUpdate;
	
	public GameObject lastclosestgoodie;
	public GameObject closestgoodie;
	GameObject player;
	public Rect thisRect;
	public Vector2 pos;
	
	bool shake;
	public IEnumerator ShakeGoodie()
	{
		shake = true;
		yield return new WaitForSeconds(5);
		shake = false;
	}
	
	public virtual void Awake () 
	{
		kompasBG = (Texture) Resources.Load("kompas");
		player = GameObject.Find("_Player");
		mainscript = GameObject.Find("_MainScript").GetComponent(typeof(GameController)) as GameController;
		goodieAmount = new int[goodieTag.Length];
		int cnt = 0;
		foreach (string s in goodieTag)
		{
			// Overwritten on every pass; tag 0's objects are taken again below.
			goodieGO = GameObject.FindGameObjectsWithTag(s); 
			goodieAmount[cnt++] = goodieGO.Length;
		}
		
		// Total icon count fixed at Awake from tag 0, whose icon OnGUI draws; filled icons are
		// goodieLength minus the live count of tag 0.
		goodieGO = GameObject.FindGameObjectsWithTag(goodieTag[0]);
		goodieLength = goodieGO.Length;
		
		float sx = 0.50f*Screen.width;
		float sy = 0.50f*Screen.height;
		float size = 0.90f*Screen.height;
		float size2 = 0.90f*Screen.height;
		thisRect = new Rect(sx-size*0.5f, sy-size2*0.5f, size, size2);
		pos = new Vector2(sx, sy);
	
	}
	
	public virtual void FindClosestGoodie()
	{
		// While the current target still exists the search is skipped. A new nearest object is
		// only chosen when there is no target yet or the old one has been destroyed, because a
		// destroyed Unity object tests false.
		if (closestgoodie) return;
		int distance = 99999;
		foreach (string s in goodieTag)
		{
			GameObject[] gos;
			gos = GameObject.FindGameObjectsWithTag(s); 
			foreach (GameObject go in gos)
			{
				float curDistance;
				curDistance = Vector3.Distance(go.transform.position, player.transform.position);
				if (curDistance < distance) 
				{
				closestgoodie = go;
				distance = (int)curDistance;
				}
			}
		}
	}	
	
	
	public virtual void OnGUI()
	{
		if (!show) return;
		if (mainscript.inPopCut) return;
		if (goodieGO.Length == 0) return;
		// Example: goodieLength 5 with 3 tag-0 objects still in the scene gives del 2, so icons 0
		// and 1 are drawn white and icons 2 to 4 are dim.
		int del = goodieLength-goodieAmount[0];
		for (int i = 0; i < goodieLength;i++)
		{
		
		if (i < del) GUI.color = Color.white; else
		{
		GUI.color = new Color(0,0,0,0.5f);
		if (shake) GUI.color = Color.Lerp(new Color(0,0,0,0.5f), new Color(2,2,2,1), Mathf.PingPong(Time.time*10, 1));
		}
		// Icons step 0.035 of the screen width to the right from 0.41, and every one uses the
		// tag-0 texture.
		GUI.DrawTexture(HelpClass.ScrRectCenter(0.41f+0.035f*i,0.875f,0.075f,0.075f), goodieTex[0]);
		}
	}
	
	public virtual bool HaveAllGoodies()
	{
		bool haveall = true;
		int cnt = 0;
		foreach (string s in goodieTag)
		{
		// An empty goodieTag returns true. The counts are only as recent as the last refresh in
		// Update.
		if (goodieAmount[cnt++] > 0) haveall = false;
		}
		return haveall;
	}
	
	public virtual void Update () 
	{
	if (!show) return;
	// goodieGO is only filled in Awake, so if it found nothing the HUD hides for good: later
	// frames return at the show check above.
	if (goodieGO.Length == 0) { show = false; return; }
	
	lastUpdate -= Time.deltaTime;
	if (lastUpdate > 0) return;
		
		// The old target is kept before the search so the comparison below can tell when the
		// nearest object has changed.
		if (closestgoodie) lastclosestgoodie = closestgoodie;
		FindClosestGoodie();
		
		if (closestgoodie && closestgoodie != lastclosestgoodie)
		{
		( (LocatorHUD) closestgoodie.GetComponent( typeof( LocatorHUD ) ) ).isVisible = true;
		if (lastclosestgoodie) ( (LocatorHUD) lastclosestgoodie.GetComponent( typeof( LocatorHUD ) ) ).isVisible = true;
		}
		
		int cnt = 0;
		foreach (string s in goodieTag)
		{
		goodieAmount[cnt++] = GameObject.FindGameObjectsWithTag(s).Length;
		}
		
		lastUpdate = updateTime;
	}
	
}
