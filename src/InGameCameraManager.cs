using UnityEngine;

/// <summary>
/// On MainCameraHolder: the holder follows the truck from the side, at the distance that frames
/// the current form.
/// </summary>
public class InGameCameraManager : MonoBehaviour
{
	// Offset from the truck per form, in Keys order: truck, gun, drill, helicopter. The helicopter
	// flies high, so it is seen from further away.
	private Vector3[] formOffsets =
	{
		new Vector3(-20, 3, 6),
		new Vector3(-22, 4, 6),
		new Vector3(-20, 3, 6),
		new Vector3(-28, 2, 8)
	};
	private float followSpeed = 5;

	private Transform target;
	private Vector3 offset;

	private void Start()
	{
		ChangeCamera(Keys.transformTruck);
		GameObject truck = GameObject.Find("Truck");
		if (truck != null)
		{
			target = truck.transform;
			transform.position = target.position + offset;
		}
	}

	private void LateUpdate()
	{
		if (target != null)
		{
			transform.position = Vector3.Lerp(transform.position, target.position + offset, Time.deltaTime * followSpeed);
		}
	}

	/// <summary>
	/// Frames the form a transform key stands for; other keys leave the framing as it is.
	/// </summary>
	public void ChangeCamera(Keys key)
	{
		int form = key - Keys.transformTruck;
		if (form >= 0 && form < formOffsets.Length)
		{
			offset = formOffsets[form];
		}
	}
}
