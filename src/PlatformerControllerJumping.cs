/// <summary>
/// Holds the jump settings and the state of the current jump, which PlayerController reads and
/// writes. NonSerialized fields are not saved with the component and start from the values written
/// here.
/// </summary>
[System.Serializable]
public class PlatformerControllerJumping {
	public bool enabled = true;
	public bool onBatutArea = false;
	public float height = 1.0f;
	public int extraHeight = 5; //hold jump
	[System.NonSerialized]
	public float repeatTime = 0.05f;
	[System.NonSerialized]
	public float timeout = 0.15f;
	public bool jumping = false;
	[System.NonSerialized]
	public bool reachedApex = false;
	public bool goingDown = false;

	[System.NonSerialized]
	public float lastButtonTime = -10.0f;
	[System.NonSerialized]
	public float lastTime = -1.0f;
	[System.NonSerialized]
	public float lastStartHeight = 0.0f;
}
