using UnityEngine;

/// <summary>
/// The engine of a wheeled form: torque on each wheel, the RPM scale and the top speed in km/h.
/// RPM follows the speed: 0 standing, maxRPM at the top speed, negative in reverse.
/// </summary>
public class WheelCarProperties
{
	public float motorTorque;
	public float maxRPM;
	public float maxSpeed;
	public float RPM;

	public WheelCarProperties(float motorTorque, float maxRPM, float maxSpeed)
	{
		this.motorTorque = motorTorque;
		this.maxRPM = maxRPM;
		this.maxSpeed = maxSpeed;
	}
}
