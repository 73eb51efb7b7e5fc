using UnityEngine;

/// <summary>
/// An edge sweeping across the mask: for the first half of the time the subclass moves the
/// vertices of arrIndicesFirst, for the second half those of arrIndicesAfter.
/// </summary>
public abstract class RectMaskEffectUpdateSideToSide : RectMaskEffectUpdate
{
	public int[] arrIndicesFirst, arrIndicesAfter, arrIndices;
	public float deltaTime, halfTotalTime;

	public RectMaskEffectUpdateSideToSide(float startTime, float totalTime, float halfHeight, float halfWidth) : base(startTime, totalTime, halfHeight, halfWidth)
	{
		halfTotalTime = totalTime / 2;
	}

	public override void UpdateEffect(Mesh mesh)
	{
		// Held at totalTime, so the edge stops on the far side.
		deltaTime = Mathf.Min(Time.time - startTime, totalTime);
		arrIndices = deltaTime < halfTotalTime ? arrIndicesFirst : arrIndicesAfter;
	}
}
