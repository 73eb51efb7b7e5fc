/// <summary>
/// The player's controls for one frame, set by PlayerInputController and read by the cars.
/// tiltValue is the tilt slider's value, 0 when released.
/// </summary>
[System.Serializable]
public class UserInput
{
	public bool up;
	public bool down;
	public bool left;
	public bool right;
	public bool fire;
	public float tiltValue;
}
