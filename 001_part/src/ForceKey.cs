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
        // -1 means keep the current hero.
        if (forceHero != -1)
            mainscript.ChangePlayer(forceHero, false, false);
    }


    /// <summary>
    /// Set every physics step while inside, so a value cleared elsewhere is set again.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (forceDuck)
            ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).input.ForceButton = true;
    }

    /// <summary>
    /// Any collider leaving clears the forced button, even while another one is still inside.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (forceDuck)
            ((PlayerController)GameController.playerGO.GetComponent(typeof(PlayerController))).input.ForceButton = false;
    }

}
