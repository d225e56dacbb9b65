/*
 * When the player enters, ends the level: flags the controller, saves the score, locks player
 * control, stores the next level and shows the stars.
 */
using UnityEngine;

[System.Serializable]
public class EndLevelTrigger : MonoBehaviour {

    public string nextname;

    GameController mainscript;

    public GameObject stars;

	// Use this for initialization
	void Awake () {

        mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
	}
	
 public virtual void EndRoutine()
    {
        mainscript.endLevel = true;
        mainscript.inPopCut = true;
        mainscript.SaveScore();
        ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).SetControllable(false);
        // GUIAction's continue button (kont) loads the level stored under this "levelName" key.
        PlayerPrefs.SetString("levelName", nextname);
        PlayerPrefs.Save();

        stars.SetActiveRecursively(true);
    }
	void OnTriggerEnter(Collider other) {
        if (other.tag == "Player")
            EndRoutine();
	}
}
