using UnityEngine;

// SKELETON
public class RectMaskEffectUpdateSideToSide : RectMaskEffectUpdate
{
	public int[] arrIndicesFirst, arrIndicesAfter, arrIndices;
	public float deltaTime, halfTotalTime;
	public RectMaskEffectUpdateSideToSide(float startTime, float totalTime, float halfHeight, float halfWidth) : base(startTime, totalTime, halfHeight, halfWidth)
	{
	}
}
