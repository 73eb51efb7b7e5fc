using UnityEngine;

// SKELETON
public class InputManager : MonoBehaviour, IInput
{
	public event ButtonDown onButtonDown;
	public event ButtonUp onButtonUp;
	public event ButtonPressed onButtonPressed;
	public event ButtonHover onButtonHover;
	public event ScreenTouch onScreenTouch;
	public event ScreenTouchMoved onScreenTouchMoved;
	public event ScreenTouchEnded onScreenTouchEnded;
	public void TriggerButtonDownEvent(GameObject button) { }
	public void TriggerButtonUpEvent(GameObject button) { }
	public void TriggerButtonPressedEvent(GameObject button) { }
	public void TriggerButtonHoverEvent(GameObject button) { }
	public void TriggerScreenTouchEvent(Vector2 position) { }
	public void TriggerScreenMovedEvent(Vector2 position, GameObject button) { }
	public void TriggerScreenTouchEndedEvent(Vector2 position) { }
	public void SetCamera(Camera camera) { }
}
