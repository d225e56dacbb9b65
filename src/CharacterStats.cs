/*
 * Holds serializable movement tuning and ability flags for one character; the constructor sets the
 * movement defaults, and the three ability flags start false.
 */
using UnityEngine;

[System.Serializable]
public class CharacterStats {
    public float walkspeed;
    public float airwalkspeed;
    public float gravity;
    public float maxfallspeed;
    public float jump;
    public bool canpush;
    public bool canduck;
    public bool canroll;

    public CharacterStats()
    {
        walkspeed = 8;
        airwalkspeed = 8;
        gravity = 50;
        maxfallspeed = 15;
        jump = 5;
    }
}
