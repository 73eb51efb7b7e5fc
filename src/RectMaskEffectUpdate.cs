using UnityEngine;

// SKELETON
public class RectMaskEffectUpdate
{
	public float startTime, totalTime, halfHeight, halfWidth;
	public RectMaskEffectUpdate(float startTime, float totalTime, float halfHeight, float halfWidth)
	{
	}
	public virtual void UpdateEffect(Mesh mesh)
	{
	}
}
