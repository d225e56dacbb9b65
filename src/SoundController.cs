/*
 * Eases the attached audio volume toward a target set by SetVolume or SetNormalizedVolume.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	float targetvol; 
    float orgvol;
	
	// Use this for initialization
	public void Start () {
        targetvol = audio.volume;
        orgvol = audio.volume;
	}
	
	// Update is called once per frame
	public void Update () {
        if (targetvol != audio.volume)
        {
            // Each frame closes the gap by deltaTime of its remaining size, so at 60 fps about
            // 1/60 of it goes per frame.
            audio.volume = Mathf.Lerp(audio.volume, targetvol, Time.deltaTime * 1);
        }
	}

    public void SetVolume(float vol)
    {
        targetvol = vol;
    }

    public void SetNormalizedVolume(float vol)
    {
        // The target is relative to the volume read in Start: for example, 0.8 start and vol 0.5
        // give 0.4.
        targetvol = vol*orgvol;
    }
}
