/*
 * The end-of-level results screen. It shows the final time, works out 1 to 3 stars from per-level
 * time limits, saves the best star count and unlock progress, then reveals the stars one per
 * second and shows the buttons.
 */
using UnityEngine;
using System.Collections;

public class starsScript : MonoBehaviour {
    public GameObject[] stars ;
	public GUIText timeText;
	public GameObject buttons;
	

    //easy , hard else n lvl
    //2 lvls 8 lvls 
    public int[,] timesEasy = new int[2,8]; 
    /// <summary>
    /// Both tables are indexed [row, Application.loadedLevel-1]. In MathStars, row 0 is the 3-star
    /// limit and row 1 is the 2-star limit, in seconds.
    /// </summary>
    public int[,] timesHard = new int[2,8];
	
    /// <summary>
    /// Star count from the last MathStars call, read by RunShow.
    /// </summary>
    public int starts = 1;
	
	private GameController mainscript;
	
	public void Awake (){
		//x1 3stars , x2 2 stars , rest 1 star
		
		timesEasy[0,0]=999;
		timesEasy[1,0]=999;
		
		timesEasy[0,1]=115;
		timesEasy[1,1]=130;
		
		timesEasy[0,2]=52;
		timesEasy[1,2]=57;
		
		timesEasy[0,3]=102;
		timesEasy[1,3]=112;
		
		timesEasy[0,4]=95;
		timesEasy[1,4]=110;
		
		timesEasy[0,5]=100;
		timesEasy[1,5]=110;
		
		timesEasy[0,6]=52;
		timesEasy[1,6]=58;
		
		timesEasy[0,7]=108;
		timesEasy[1,7]=125;		
		
		timesHard[0,0]=999;
		timesHard[1,0]=999;
		
		timesHard[0,1]=105;
		timesHard[1,1]=120;
		
		timesHard[0,2]=30;
		timesHard[1,2]=34;
		
		timesHard[0,3]=120;
		timesHard[1,3]=140;
		
		timesHard[0,4]=90;
		timesHard[1,4]=105;
		
		timesHard[0,5]=70;
		timesHard[1,5]=77;
		
		timesHard[0,6]=90;
		timesHard[1,6]=105;
		
		timesHard[0,7]=60;
		timesHard[1,7]=70;		
		
		mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
	}
	
	public void MathStars (){
		starts=1;
		
		print (mainscript.timer.curTime);
		if (!GameController.isHardDiff()){
			// Strict less-than checks, with the tighter limit checked last. For example, level
			// column 2 on easy with curTime 55: 55 < 57 gives 2 stars, and 55 is not below 52.
			if (mainscript.timer.curTime < timesEasy[1,Application.loadedLevel-1]) starts=2;
			if (mainscript.timer.curTime < timesEasy[0,Application.loadedLevel-1]) starts=3;
		}else{
			if (mainscript.timer.curTime < timesHard[1,Application.loadedLevel-1]) starts=2;
			if (mainscript.timer.curTime < timesHard[0,Application.loadedLevel-1]) starts=3;
		}
		
		// the key represents stars for specific level
		// l0d0s
		//where
		//l that is level
		//int is the level id
		//d0=ez d1= hard
		//s stars
		
		string key;
		// The key uses the difficulty pref, not isHardDiff.
		key = "l" +(Application.loadedLevel-1) +"d" +PlayerPrefs.GetInt("d" )+"s";
		int storedStars= PlayerPrefs.GetInt(key , 0);
		Debug.Log(key + " already : " + storedStars + " stars now : " + starts);
		
		// The stored count only ever goes up.
		if ( starts > storedStars )
			PlayerPrefs.SetInt(key , starts );
		

		int localLev = Application.loadedLevel-1;
		// The unlock count never goes down. For example, level index 2 raises it to at least 4,
		// which unlocks pictures up to 4 in menustars.
		PlayerPrefs.SetInt("levelsUnlocked" , Mathf.Max ( PlayerPrefs.GetInt("levelsUnlocked" ) ,localLev+2)  );

		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// The time text is set before MathStars and RunShow run.
	/// </summary>
	public void Start () {
		timeText.text = mainscript.timer.ProcessEndTimer();
		
		MathStars() ;
		StartCoroutine(RunShow ());
	}
	
	public IEnumerator RunShow () {
		// Each extra star appears one second after the last, and the buttons show up after the
		// last star.
		yield return new WaitForSeconds (1f);
		stars[0].active=true;
		yield return new WaitForSeconds (1f);
		if (starts>1){
			stars[1].active=true;
			yield return new WaitForSeconds (1f);
		}
		if (starts>2){
			stars[2].active=true;
		}
		
		buttons.SetActiveRecursively(true);
	}
	
}
