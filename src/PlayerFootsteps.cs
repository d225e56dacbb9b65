/*
 * Plays footstep sounds, and on plain ground spawns dust particles, for a sprite whose parent
 * object carries the player controller and the audio source. Update watches the packed sprite's
 * current animation frame and calls MakeFX when the walk or duck animation reaches one of two
 * configured frames. DidLand also calls MakeFX when the player lands. MakeFX asks the controller
 * for the ground tag under the player to choose which clip set to play.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerFootsteps : MonoBehaviour
{
    private PackedSprite sprite;
    private PlayerController controller;
    public AudioClip[] grassSteps;
    public AudioClip[] woodSteps;
    public AudioClip[] metalSteps;
    public AudioClip[] commonSteps;
    public GameObject grassParticles;
    /// <summary>
    /// Animation frame that triggers the first step. -1 disables it, and the field default of 0
    /// fires on the first frame.
    /// </summary>
    public int sound1frame;
    /// <summary>
    /// Frame of the second step. The constructor sets it to -1, which disables it until a frame
    /// index is set in the inspector.
    /// </summary>
    public int sound2frame;
    private bool sound1played;
    private bool sound2played;

    public PlayerFootsteps()
    {
        sound2frame = -1;
    }

    public virtual void Awake()
    {
        // The controller and the audio source both live on the parent object, so this component
        // must sit on a child of the player.
        controller = (PlayerController) base.transform.parent.gameObject.GetComponent(typeof(PlayerController));
        sprite = (PackedSprite) GetComponent(typeof(PackedSprite));
    }

    public virtual void MakeFX()
    {
        string groundTag = controller.GetGroundTag();
        if (groundTag == "Untagged")
        {
            if (sound2played)
            {
                base.transform.parent.gameObject.audio.PlayOneShot(grassSteps[0], 1f);
            }
            else
            {
                base.transform.parent.gameObject.audio.PlayOneShot(grassSteps[0], 1f);
            }
        }
        else if (groundTag == "Ground")
        {
            if (sound2played)
            {
                base.transform.parent.gameObject.audio.PlayOneShot(grassSteps[0], 1f);
            }
            else
            {
                base.transform.parent.gameObject.audio.PlayOneShot(grassSteps[0], 1f);
            }
            // Only Ground spawns particles. They are placed at the ground contact point and turned
            // so that their up axis follows the ground normal.
            Instantiate(grassParticles, controller.GetGroundPoint(), Quaternion.FromToRotation(Vector3.up, controller.GetGroundNormal()));
        }
        else if (groundTag == "Wood")
        {
            // Wood is the only branch that checks for an empty clip array. The other branches
            // index element 0 and need at least one clip.
            if (woodSteps.Length == 0)
            {
                return;
            }
            if (sound2played)
            {
                base.transform.parent.gameObject.audio.PlayOneShot(woodSteps[0], 1f);
            }
            else
            {
                base.transform.parent.gameObject.audio.PlayOneShot(woodSteps[0], 1f);
            }
        }
        else if (groundTag == "Metal")
        {
            if (sound2played)
            {
                base.transform.parent.gameObject.audio.PlayOneShot(metalSteps[0], 1f);
            }
            else
            {
                base.transform.parent.gameObject.audio.PlayOneShot(metalSteps[0], 1f);
            }
        }
    }

    public virtual void Update()
    {
        // Steps are skipped while the sprite is off screen, while the player is airborne, and
        // during any animation other than walk and duck.
        if (!renderer.isVisible)
        {
            return;
        }
        if (!controller.IsGrounded())
        {
            return;
        }
        if (null == sprite.GetCurAnim())
        {
            return;
        }
        if ((sprite.GetCurAnim().name != "walk") && (sprite.GetCurAnim().name != "duck"))
        {
            return;
        }
        int curPosition = sprite.GetCurAnim().GetCurPosition();
        // Each flag lets its frame fire once per pass. It is set when the frame is reached and
        // cleared once the animation moves past that frame. With sound1frame 2, the step sounds at
        // frame 2, frame 3 clears the flag, and the next loop sounds again at frame 2.
        if ((sound1frame != -1) && (!sound1played && (curPosition == sound1frame)))
        {
            MakeFX();
            sound1played = true;
        }
        if (curPosition > sound1frame)
        {
            sound1played = false;
        }
        if ((sound2frame != -1) && (!sound2played && (curPosition == sound2frame)))
        {
            MakeFX();
            sound2played = true;
        }
        if (curPosition > sound2frame)
        {
            sound2played = false;
        }
    }

    public virtual System.Collections.IEnumerator DidLand()
    {
        // Plays the effect twice: once now and once after the coroutine resumes.
        MakeFX();
        yield return typeof(WaitForEndOfFrame);
        MakeFX();
    }

    public virtual AudioClip GetAudio()
    {
        // Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
        // picked. An empty array fails.
        return grassSteps[UnityEngine.Random.Range(0, grassSteps.Length)];
    }

    public virtual void Main()
    {
    }
}
