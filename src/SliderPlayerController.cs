using UnityEngine;

/// <summary>
/// The tilt slider of the in-game HUD. PlayerInputView only declares a field of this type and
/// nothing is called on it.
/// </summary>
public class SliderPlayerController : MonoBehaviour
{
}
