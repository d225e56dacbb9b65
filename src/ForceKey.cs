using UnityEngine;

[System.Serializable]
public class ForceKey : MonoBehaviour
{

    GameController mainscript;

    public bool forceDuck = false;


    public int forceHero = -1;

    // Use this for initialization
    void Awake()
    {
        mainscript = (GameController)GameObject.Find("_MainScript").GetComponent(typeof(GameController));
    }

    void OnTriggerEnter(Collider other)
    {
        // -1 means keep the current hero; only the player entering switches it.
        if (forceHero != -1 && other.tag == "Player")
            mainscript.ChangePlayer(forceHero, false, false);
    }


    /// <summary>
    /// Set every physics step while the player is inside, so a value cleared elsewhere is set again.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (forceDuck && other.tag == "Player")
            ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).input.ForceButton = true;
    }

    /// <summary>
    /// The player leaving clears the forced button.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (forceDuck && other.tag == "Player")
            ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).input.ForceButton = false;
    }

}
