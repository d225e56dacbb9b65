/*
 * Makes an object a pickup. Each frame, while it or its parent is visible, it checks whether the
 * player is within 4 units and, where forceHero and canOnlyForcedHero require it, whether the
 * right hero is active. GetGoodie then switches hero, plays sounds, spawns the prefab, shows a
 * score popup and applies the rewards. The pickup is then either broadcast KillGoodie or just
 * marked as no longer takeable. KillGoodie starts a 1.5 second grow-and-fade that ends in Destroy.
 */
using UnityEngine;

[System.Serializable]
public class GoodieScript : MonoBehaviour
{
	public bool CanTake = true;
	public bool DontKill;
	public bool ReqDownArrow;
	

	//zmienne dla score
	public int AddPoints;
	public int AddHealth;
	public bool AddGOD;
	public AudioClip[] sfx;
	public AudioClip bonussfx;
	public float dist;
	public GameObject scorepopup;
	
	public int forceHero = -1;
	public bool canOnlyForcedHero;
	
	

	//prefab
	public GameObject prefab;
	public bool prefabOnPlayer;

	
	//killsequence
	bool killSequence;
	float killSequenceTimer;
	
	GameController mainscript;
	GameObject player;
	public virtual void Awake () 
	{
		//find gameobjects
		player = GameObject.Find("_Player");
		mainscript = GameObject.Find("_MainScript").GetComponent(typeof(GameController)) as GameController;
	}
	
	public virtual void Update()
	{
		
		if (renderer)
		{
		// Off-screen pickups do nothing, but a kill sequence that has already started keeps
		// running.
		if (!renderer.isVisible && !killSequence) return;
		}
		if (!renderer)
		if (transform.parent.renderer)
		if (!transform.parent.renderer.isVisible && !killSequence) return;
		
		if (killSequence) KillSequence();
		if (!CanTake) return;
		if (forceHero != -1 && canOnlyForcedHero) if (mainscript.GetActivePlayer() != forceHero) return;
		dist = Vector3.Distance(transform.position, player.transform.position);
		// The !killSequence test stops a fading pickup from being collected a second time.
		if (dist < 4 && !killSequence) 
		{
			if (!ReqDownArrow) GetGoodie();
			if (ReqDownArrow) if ( ((PlayerController) player.GetComponent( typeof( PlayerController ) )).input.DownButton) GetGoodie();
		}
	}
	
	
	public virtual void GetGoodie()
	{
		if (forceHero != -1) mainscript.ChangePlayer(forceHero, false, false);
		
		if (sfx.Length > 0) HelpClass.PlayAudioClip2D(GetAudio(), 1f, 1f);
		if (bonussfx) HelpClass.PlayAudioClip2D(bonussfx, 1f, 1f);
		
		// The else belongs to the inner if, so nothing spawns when prefab is unset. A prefab
		// marked prefabOnPlayer is parented to the player and moved to the player's position.
		if (prefab) if (!prefabOnPlayer)
		Instantiate(prefab, transform.position - new Vector3(0,0,10), Quaternion.identity);
		else
		{
		GameObject go = (GameObject) Instantiate(prefab, transform.position - new Vector3(0,0,10), Quaternion.identity);
		go.transform.parent = player.transform;
		go.transform.position = player.transform.position;
		
		}
		
		if (AddPoints != 0 && scorepopup)
		{
			GameObject popup = Instantiate(scorepopup, transform.position, Quaternion.identity) as GameObject;
			((TextMesh) popup.GetComponent( typeof( TextMesh ) )).text = (-AddPoints*0.1f).ToString(); 
			mainscript.AddScore(AddPoints);
		}
		
		if (!DontKill)
		BroadcastMessage("KillGoodie"); else CanTake = false;
		
		if (AddGOD) mainscript.GodOn();
		
		if (AddHealth != 0) mainscript.AddHealth(AddHealth);
	}
	
	public virtual void KillGoodie()
	{
		killSequence = true;
		killSequenceTimer = 1.5f;	
	}
	
	public virtual void KillSequence()
	{
	transform.localScale += new Vector3(0.05f,0.05f,0.05f)*Time.deltaTime;
		if (renderer)
		{
		// Each frame the alpha drops by deltaTime divided by the time left, so the fade speeds up
		// as the timer runs out.
		float alpha = renderer.material.color.a-(Time.deltaTime/killSequenceTimer);
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
		}
	killSequenceTimer -= Time.deltaTime;
	if (killSequenceTimer <= 0) Destroy(gameObject);
	}
		public virtual AudioClip GetAudio()
		{
		// The int overload of Random.Range excludes its maximum, so any index from 0 to Length-1
		// can come back. Callers check that Length is above 0 first.
		return sfx[Random.Range(0,sfx.Length)];
		}
	
	
	

}
