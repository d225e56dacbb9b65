/*
 * Drives the player's roll. Once the controller reports a roll, Update pushes the player at a
 * fixed speed in the current direction for one second. Jumping, a pop-up trigger (which sends
 * PopUpEnter to the player) or StopRoll cut the roll short by clearing both this script's flag and
 * the controller's isRollMoving.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRoll : MonoBehaviour
{
    private GameController mainscript;
    public bool doroll;
    private int rolldir;
    public float dorolltimer;
    private PlayerController pc;

    public PlayerRoll()
    {
    }

    public virtual void Update()
    {
        // A roll starts only when doroll is false. While doroll is true, a roll state that is
        // still set does not restart the timer.
        if (pc.IsRollMoving() && !doroll)
        {
            doroll = true;
            dorolltimer = 1f;
            // The direction is read once, at the start of the roll. A direction of -1 yields a
            // forceSpeed of -1.5 on every frame of the roll.
            rolldir = (int) ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).GetDirectionX();
        }
        if (doroll && (dorolltimer > 0f))
        {
            dorolltimer -= Time.deltaTime;
            pc.movement.forceSpeed = 1.5f * rolldir;
            // The roll ends early when horizontal input points the other way; released input does
            // not count as reversing in either direction.
            if ((dorolltimer <= 0f) || ((pc.input.HorizontalInput != 0f) && (Mathf.Sign(pc.input.HorizontalInput) != Mathf.Sign(pc.movement.forceSpeed))))
            {
                doroll = false;
                dorolltimer = 0f;
                pc.StopRollMoving();
            }
        }
    }

    public virtual void StopRoll()
    {
        doroll = false;
        dorolltimer = 0f;
        ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).movement.isRollMoving = false;
    }

    public virtual void DidJump()
    {
        doroll = false;
        ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).movement.isRollMoving = false;
    }

    public virtual void PopUpEnter()
    {
        doroll = false;
        ((PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController))).movement.isRollMoving = false;
    }

    public virtual void Awake()
    {
        // GameController.playerGO must already be assigned when this Awake runs.
        pc = (PlayerController) GameController.playerGO.GetComponent(typeof(PlayerController));
    }

    public virtual void Main()
    {
    }
}
