using UnityEngine;

public delegate void SlideWasMoved(float value);

/// <summary>
/// Volume slider of the settings: its knob (a button child) is dragged along the bar between the
/// local x positions minX and maxX, which give the values 0 and 1.
/// </summary>
public class Slider : MonoBehaviour
{
	public event SlideWasMoved onSlideWasMoved;

	public Transform knob;
	public float minX = -1f;
	public float maxX = 1f;

	private IInput inputManager;
	private bool dragging;

	void Start()
	{
		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		inputManager.onButtonDown += KnobPressed;
		inputManager.onScreenTouchMoved += TouchMoved;
		inputManager.onScreenTouchEnded += TouchEnded;
	}

	void OnDestroy()
	{
		if (inputManager == null) return;
		inputManager.onButtonDown -= KnobPressed;
		inputManager.onScreenTouchMoved -= TouchMoved;
		inputManager.onScreenTouchEnded -= TouchEnded;
	}

	void KnobPressed(GameObject button)
	{
		if (button == knob.gameObject) dragging = true;
	}

	void TouchEnded(Vector2 position)
	{
		dragging = false;
	}

	// The touch is taken to the knob's depth in front of the GUI camera, then into the slider's space.
	void TouchMoved(Vector2 position, GameObject button)
	{
		if (!dragging) return;
		Camera guiCamera = CameraManagerGlobal.guiCamera;
		float depth = guiCamera.WorldToScreenPoint(knob.position).z;
		Vector3 point = transform.InverseTransformPoint(guiCamera.ScreenToWorldPoint(new Vector3(position.x, position.y, depth)));
		float value = Mathf.InverseLerp(minX, maxX, point.x);
		PlaceKnob(value);
		if (onSlideWasMoved != null) onSlideWasMoved(value);
	}

	/// <summary>
	/// Places the knob at the value without raising onSlideWasMoved.
	/// </summary>
	public void InitializareSlider(float value)
	{
		PlaceKnob(value);
	}

	void PlaceKnob(float value)
	{
		knob.localPosition = new Vector3(Mathf.Lerp(minX, maxX, value), knob.localPosition.y, knob.localPosition.z);
	}
}
