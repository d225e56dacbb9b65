using UnityEngine;
using System.Collections;

public class CPUStuff : MonoBehaviour {

	public float health = 1;
	private bool killed;
	private float killtimer = 2;
	
	public int AddPoints = 100;
	
	public GameObject scorepopup;
	private GameController mainscript;
	
	private GameObject sprite;
	
	private float alpha=1;
	
	public GameObject KillPrefab;
	
	public bool canBeHurt = true;
	
	public void Awake() {
		//score to counter
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
	
	
		//get sprite for color
		if(transform.parent.transform.Find("Sprite"))
		sprite = transform.parent.transform.Find("Sprite").gameObject;
		else
		sprite = transform.parent.gameObject;
	

	}
	
	
	/// <summary>
	/// Run through BroadcastMessage on a surviving hit; dims the sprite for a quarter second and
	/// gives half the points.
	/// </summary>
	public IEnumerator CPUHurt() {
		
		
		//show hurt animation
		var col = sprite.renderer.material.color;
		col.a = 0.5f;
		sprite.renderer.material.color = col;
		
		//do score popup
		if(AddPoints != 0 && scorepopup) {
	//show score by GUI or 3DText, show by popup!
	var popup = Instantiate(scorepopup, transform.position, Quaternion.identity) as GameObject;
	((TextMesh)popup.GetComponent(typeof(TextMesh))).text = (AddPoints/2).ToString();
		
	mainscript.AddScore(AddPoints/2);
	}
		
		
		//wait a quarter second and return
		var timer = 0.25f;
		while(timer > 0) {
		timer -= Time.deltaTime;
		yield return null;
		}
		
		//return color
		col = sprite.renderer.material.color;
		col.a = 1;
		sprite.renderer.material.color = col;
	}
	
	public IEnumerator KillRoutine() {
		// Lets sibling scripts such as the flying or falling enemy react to death before the
		// parent is destroyed.
		transform.parent.BroadcastMessage("Kill");
		
		if(KillPrefab)
		Instantiate(KillPrefab, transform.position - new Vector3(0,0,10), Quaternion.identity);

		//do score popup
		if(AddPoints != 0 && scorepopup) {
	//show score by GUI or 3DText, show by popup!
	var popup = Instantiate(scorepopup, transform.position, Quaternion.identity) as GameObject;
	((TextMesh)popup.GetComponent(typeof(TextMesh))).text = (-AddPoints * 0.1f).ToString(); //very low...
		
	mainscript.AddScore(AddPoints);
	}
	
	// Set before the wait so further triggers are ignored and Update starts the fade.
	killed = true;
	
	var pc = (PlayerController)transform.parent.GetComponent(typeof(PlayerController));
	if(pc)
	pc.canControl = false;
	
	//wait for fade
	yield return new WaitForSeconds(2);
	
	//destroy this and parent
	Destroy(transform.parent.gameObject);
	}
	
	public  void OnTriggerEnter(Collider other) {
	
	if(killed)
	return;
	
		//player attacks
		if(other.tag == "Player") {
			//1) plyaer do hurt to enemies
			//get player controller...
			var go = GameObject.Find("_Player");
			var pc = (PlayerController)go.GetComponent(typeof(PlayerController));
			//check if can be hurt, too
			
			if(canBeHurt) {
			// A stomp or roll hurts the enemy; any other touch hurts the player instead.
			if(pc.IsJumpGoingDown() || pc.AtMaxFallSpeed() || pc.IsRollMoving())  {
				health -= 1;	
				if(health <= 0)
					StartCoroutine(KillRoutine());
				else 
					transform.parent.BroadcastMessage("CPUHurt");
				
				//small jump after hurt
				//important: dont jump when rolling
				if(!pc.IsRollMoving()) pc.SmallJump();
				
			}
			else {
				//2) player is attacked, takes from health - on player script
				mainscript.HurtPlayer();
			}		
			
			}
		}
		
		//player attack by bullet or something
		if(other.tag == "PlayerBullet" && canBeHurt && sprite.renderer.isVisible)  {
				StartCoroutine(KillRoutine());
				Destroy(other.gameObject); //destroy bullet 	
		}
		
	}
	 
	//fade the enemy after death
	public void Update() {
		if(!killed) return;
		
		killtimer -= Time.deltaTime;
		
		// Dividing by the shrinking timer speeds the fade up near the end; the clamp below keeps
		// alpha in 0..1.
		if(killtimer > 0)
		alpha -= Time.deltaTime / killtimer ; 
		else alpha = 0;
		
		
		alpha = Mathf.Clamp01(alpha); //fix weird exeption
		
		//set color
		var color = sprite.renderer.material.color;
		color.a = alpha;
		sprite.renderer.material.color = color;
	
		
	}
}
