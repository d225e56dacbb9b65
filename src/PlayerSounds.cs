/*
 * Plays randomly picked jump, hurt and death clips through the audio source on the parent object.
 * Kill and CPUHurt both draw from the death clips, Hurt draws from the hurt clips and DidJump from
 * the jump clips.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerSounds : MonoBehaviour
{
    private PlayerController controller;
    public AudioClip[] jumpSfx;
    public AudioClip[] hurtSfx;
    public AudioClip[] dieSfx;

    public PlayerSounds()
    {
    }

    public virtual void Awake()
    {
        controller = (PlayerController) base.transform.parent.gameObject.GetComponent(typeof(PlayerController));
    }

    public virtual void CPUHurt()
    {
        base.transform.parent.gameObject.audio.PlayOneShot(GetDieAudio(), 1f);
    }

    public virtual void Kill()
    {
        base.transform.parent.gameObject.audio.PlayOneShot(GetDieAudio(), 1f);
    }

    public virtual void Hurt()
    {
        base.transform.parent.gameObject.audio.PlayOneShot(GetHurtAudio(), 1f);
    }

    public virtual void DidJump()
    {
        base.transform.parent.gameObject.audio.PlayOneShot(GetJumpAudio(), 1f);
    }

    public virtual AudioClip GetJumpAudio()
    {
        // Integer Random.Range excludes its upper bound, so each call picks any index from 0 to
        // Length-1. Each clip array needs at least one entry.
        return jumpSfx[UnityEngine.Random.Range(0, jumpSfx.Length)];
    }

    public virtual AudioClip GetDieAudio()
    {
        return dieSfx[UnityEngine.Random.Range(0, dieSfx.Length)];
    }

    public virtual AudioClip GetHurtAudio()
    {
        return hurtSfx[UnityEngine.Random.Range(0, hurtSfx.Length)];
    }

    public virtual void Main()
    {
    }
}
