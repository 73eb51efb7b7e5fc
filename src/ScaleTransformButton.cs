using UnityEngine;

/// <summary>
/// Signals the transform button of the next form: while enabled the button pulses and its
/// sprites take PlayerInputView.iconColor; SetDefaultScale restores scale and colour and stops.
/// </summary>
public class ScaleTransformButton : MonoBehaviour
{
	public float pulseSize = 0.2f;
	public float pulseSpeed = 6f;

	private Vector3 defaultScale;
	private float pulseTime;

	void Awake()
	{
		defaultScale = transform.localScale;
	}

	void OnEnable()
	{
		pulseTime = 0;
	}

	void Update()
	{
		// Unscaled, so the button keeps pulsing while a tutorial holds the game paused.
		pulseTime += Time.unscaledDeltaTime;
		transform.localScale = defaultScale * (1 + pulseSize * Mathf.Abs(Mathf.Sin(pulseTime * pulseSpeed)));
		SetColor(PlayerInputView.iconColor);
	}

	public void SetDefaultScale()
	{
		transform.localScale = defaultScale;
		SetColor(PlayerInputView.iconColorDefault);
		enabled = false;
	}

	void SetColor(Color color)
	{
		foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
		{
			sprite.color = color;
		}
	}
}
