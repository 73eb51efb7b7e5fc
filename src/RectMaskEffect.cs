using UnityEngine;

/// <summary>
/// Cooldown mask over a HUD boost icon (IconMask1..3): StartMaskEffect covers the icon with a
/// rectangle of 10 vertices that then clears over totalTime seconds.
/// </summary>
public class RectMaskEffect : MonoBehaviour
{
	// As long as InGameInterfaceView keeps the boost button locked.
	public float totalTime = 1f;
	public float halfWidth = 0.5f;
	public float halfHeight = 0.5f;
	// 0 clockwise sweep, 1 bottom to top, 2 left to right, 3 right to left.
	public int maskType;

	private Mesh mesh;
	private RectMaskEffectUpdate effect;

	void Awake()
	{
		renderer.enabled = false;
	}

	public void StartMaskEffect()
	{
		mesh = GetComponent<MeshFilter>().mesh;
		// The centre, then the border clockwise from the top middle back to it: eight triangles
		// fan out from the centre.
		mesh.vertices = new Vector3[]
		{
			Vector3.zero,
			new Vector3(0, halfHeight, 0), new Vector3(halfWidth, halfHeight, 0), new Vector3(halfWidth, 0, 0),
			new Vector3(halfWidth, -halfHeight, 0), new Vector3(0, -halfHeight, 0), new Vector3(-halfWidth, -halfHeight, 0),
			new Vector3(-halfWidth, 0, 0), new Vector3(-halfWidth, halfHeight, 0), new Vector3(0, halfHeight, 0)
		};
		mesh.triangles = new int[] { 0,1,2, 0,2,3, 0,3,4, 0,4,5, 0,5,6, 0,6,7, 0,7,8, 0,8,9 };
		switch (maskType)
		{
			case 1: effect = new RectMaskEffectUpdateBToT(Time.time, totalTime, halfHeight, halfWidth); break;
			case 2: effect = new RectMaskEffectUpdateLToR(Time.time, totalTime, halfHeight, halfWidth); break;
			case 3: effect = new RectMaskEffectUpdateRToL(Time.time, totalTime, halfHeight, halfWidth); break;
			default: effect = new RectMaskEffectUpdateCircle(Time.time, totalTime, halfHeight, halfWidth); break;
		}
		renderer.enabled = true;
	}

	void Update()
	{
		if (effect == null)
		{
			return;
		}
		effect.UpdateEffect(mesh);
		if (Time.time - effect.startTime >= totalTime)
		{
			effect = null;
			renderer.enabled = false;
		}
	}
}
