/*
 * Fires a bullet from the player toward the mouse pointer when Fire1 is pressed. Shots are limited
 * to one per shootRate seconds and are paused while a pop-up cut scene runs.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerShoot : MonoBehaviour
{
    public GameObject bulletprefab;
    private GameObject player;
    public AudioClip sfx;
    public float shootRate;
    private float shootTimer;
    private GameController mainscript;

    public PlayerShoot()
    {
        shootRate = 1f;
    }

    public virtual void Start()
    {
        mainscript = (GameController) GameObject.Find("_MainScript").GetComponent(typeof(GameController));
        player = GameObject.Find("_Player");
    }

    public virtual void Update()
    {
        // Returning before the countdown freezes the cooldown while inPopCut is set.
        if (mainscript.inPopCut)
        {
            return;
        }
        shootTimer -= Time.deltaTime;
        // With shootRate 1, a shot sets the timer to 1, and the next press is accepted after about
        // a second. Meanwhile the timer keeps falling below zero, which still counts as ready.
        if (shootTimer > 0f)
        {
            return;
        }
        if (Input.GetButtonDown("Fire1"))
        {
            shootTimer = shootRate;
            if (sfx)
            {
                HelpClass.PlayAudioClip2D(sfx, 1f, 1f);
            }
            // Aims from the player toward the pointer; z is cleared first so the bullet stays in the
            // play plane, then the direction is normalized and scaled to speed 50.
            Vector3 aim = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f)) - player.transform.position;
            aim.z = 0f;
            GameObject bullet = Instantiate(bulletprefab, player.transform.position, Quaternion.identity) as GameObject;
            // The bullet prefab needs a Rigidbody. If the pointer sits right on the player, the
            // aim is zero and normalizes to zero, so the bullet spawns at rest.
            bullet.rigidbody.velocity = aim.normalized * 50f;
        }
    }

    public virtual void Main()
    {
    }
}
