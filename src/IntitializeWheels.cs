/*
 * Inspector-held references to the four wheels, three sets of alternative wheel parents, and the
 * wheel colliders. On Start, each collider's local position is copied into GenericCar's static
 * wheel-position fields. Because those fields are static, the last instance to start sets the
 * shared values.
 */
using UnityEngine;

public class IntitializeWheels : MonoBehaviour
{

	public Transform wheelsParent;
	public Transform wheelsFL;
	public Transform wheelsFR;
	public Transform wheelsRL;
	public Transform wheelsRR;

	public Transform wheelsFLParent0;
	public Transform wheelsFRParent0;
	public Transform wheelsRLParent0;
	public Transform wheelsRRParent0;

	public Transform wheelsFLParent1;
	public Transform wheelsFRParent1;
	public Transform wheelsRLParent1;
	public Transform wheelsRRParent1;

	public Transform wheelsFLParent2;
	public Transform wheelsFRParent2;
	public Transform wheelsRLParent2;
	public Transform wheelsRRParent2;

	public WheelCollider wheelsFLCollider;
	public WheelCollider wheelsFRCollider;
	public WheelCollider wheelsRLCollider;
	public WheelCollider wheelsRRCollider;

	// Use this for initialization
	void Start ()
	{

		GenericCar.wheelFLPos = wheelsFLCollider.transform.localPosition;
		GenericCar.wheelFRPos = wheelsFRCollider.transform.localPosition;
		GenericCar.wheelRLPos = wheelsRLCollider.transform.localPosition;
		GenericCar.wheelRRPos = wheelsRRCollider.transform.localPosition;

	}
}
