/*
 * Passes its height value to the game controller's SetCollisionHeight once, when the object
 * awakes. The height is 1 unless it is set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerSetCollisionHeight : MonoBehaviour
{
    private GameController mainscript;
    public float height;

    public PlayerSetCollisionHeight()
    {
        height = 1f;
    }

    public virtual void Awake()
    {
        mainscript = (GameController) GameObject.Find("_MainScript").GetComponent(typeof(GameController));
        mainscript.SetCollisionHeight(height);
    }

    public virtual void Main()
    {
    }
}
