/// <summary>
/// Holds the axis and button state for one frame, which PlayerController fills in and reads.
/// </summary>
[System.Serializable]
public class PlatformerControllerInput {
	public float HorizontalInput;
	public float VerticalInput;
	public bool JumpButton;
	public bool DownButton;
	public bool ForceButton;
}
