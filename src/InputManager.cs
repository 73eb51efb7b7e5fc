/*
 * Update polls input every frame and turns it into events, but raises none until SetCamera has
 * given it a camera. Screen events fire for all input, while button events fire only when the ray
 * hits a collider on the Buttons layer. Hover follows each hit whether or not anything is pressed.
 */
using UnityEngine;

/// <summary>
/// Turns touches (on a mobile device) or the mouse (Fire1) into screen and button events: a ray from
/// the camera set last finds the button under the pointer on the "Buttons" layer.
/// </summary>
public class InputManager : MonoBehaviour, IInput
{
	public event ButtonDown onButtonDown;
	public event ButtonUp onButtonUp;
	public event ButtonPressed onButtonPressed;
	public event ButtonHover onButtonHover;
	public event ScreenTouch onScreenTouch;
	public event ScreenTouchMoved onScreenTouchMoved;
	public event ScreenTouchEnded onScreenTouchEnded;

	private Camera activeCamera;

	public void TriggerButtonDownEvent(GameObject button)
	{
		if (onButtonDown != null) onButtonDown(button);
	}

	public void TriggerButtonUpEvent(GameObject button)
	{
		if (onButtonUp != null) onButtonUp(button);
	}

	public void TriggerButtonPressedEvent(GameObject button)
	{
		if (onButtonPressed != null) onButtonPressed(button);
	}

	public void TriggerButtonHoverEvent(GameObject button)
	{
		if (onButtonHover != null) onButtonHover(button);
	}

	public void TriggerScreenTouchEvent(Vector2 position)
	{
		if (onScreenTouch != null) onScreenTouch(position);
	}

	public void TriggerScreenMovedEvent(Vector2 position, GameObject button)
	{
		if (onScreenTouchMoved != null) onScreenTouchMoved(position, button);
	}

	public void TriggerScreenTouchEndedEvent(Vector2 position)
	{
		if (onScreenTouchEnded != null) onScreenTouchEnded(position);
	}

	public void SetCamera(Camera camera)
	{
		activeCamera = camera;
	}

	void Update()
	{
		// Without a camera no ray can be cast, so not even screen touches are reported.
		if (!activeCamera) return;
		RaycastHit hit;
		int buttons = 1 << LayerMask.NameToLayer("Buttons");
		if (GeneralFunctions.IsMobile()) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				// Screen events come before the raycast, so a touch that misses every button still
				// reports its position.
				TriggerScreenTouchEvent(touch.position);
				if (touch.phase == TouchPhase.Ended) TriggerScreenTouchEndedEvent(touch.position);
				if (!Physics.Raycast(activeCamera.ScreenPointToRay(touch.position), out hit, Mathf.Infinity, buttons)) continue;
				GameObject button = hit.collider.gameObject;
				if (touch.phase == TouchPhase.Began) TriggerButtonDownEvent(button);
				if (touch.phase == TouchPhase.Ended) TriggerButtonUpEvent(button);
				// A moving touch reports as moved, with its button, instead of pressed; only
				// stationary or cancelled touches count as pressed.
				if (touch.phase == TouchPhase.Moved) TriggerScreenMovedEvent(touch.position, button);
				else if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended) TriggerButtonPressedEvent(button);
				TriggerButtonHoverEvent(button);
			}
			// On mobile the input is touches only; returning here keeps the mouse from being read
			// as well.
			return;
		}
		if (Input.GetButton("Fire1")) TriggerScreenTouchEvent(Input.mousePosition);
		if (Input.GetButtonUp("Fire1")) TriggerScreenTouchEndedEvent(Input.mousePosition);
		if (!Physics.Raycast(activeCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, buttons)) return;
		GameObject pointed = hit.collider.gameObject;
		// GetButton is also true on the press frame, so pressed fires there before down; on the
		// release frame only up fires.
		if (Input.GetButton("Fire1")) TriggerButtonPressedEvent(pointed);
		if (Input.GetButtonDown("Fire1")) TriggerButtonDownEvent(pointed);
		if (Input.GetButtonUp("Fire1")) TriggerButtonUpEvent(pointed);
		TriggerButtonHoverEvent(pointed);
	}
}
