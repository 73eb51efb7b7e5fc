using UnityEngine;

/// <summary>
/// One way of clearing the cooldown mask: UpdateEffect moves the vertices of the mask's 10-vertex
/// mesh for the time passed since startTime, over totalTime seconds.
/// </summary>
public abstract class RectMaskEffectUpdate
{
	public float startTime, totalTime, halfHeight, halfWidth;

	public RectMaskEffectUpdate(float startTime, float totalTime, float halfHeight, float halfWidth)
	{
		this.startTime = startTime;
		this.totalTime = totalTime;
		this.halfHeight = halfHeight;
		this.halfWidth = halfWidth;
	}

	public abstract void UpdateEffect(Mesh mesh);
}
