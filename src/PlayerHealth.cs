/*
 * Kills the player through the game controller when this collider enters a trigger tagged
 * InstantDie.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerHealth : MonoBehaviour
{
    private GameController mainscript;

    public PlayerHealth()
    {
    }

    public virtual void Awake()
    {
        mainscript = (GameController) GameObject.Find("_MainScript").GetComponent(typeof(GameController));
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // While killroutine is set, further triggers are ignored, so a second kill coroutine is
        // not started.
        if (mainscript.killroutine)
        {
            return;
        }
        if (other.tag == "InstantDie")
        {
            mainscript.StartCoroutine_Auto(mainscript.KillPlayer());
        }
    }

    public virtual void Main()
    {
    }
}
