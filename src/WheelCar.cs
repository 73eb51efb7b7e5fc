using UnityEngine;

/// <summary>
/// Base of the wheeled forms (Truck, FireTruck, Drill): up and down drive and brake the four wheel
/// colliders, left and right tilt the body, and the engine RPM and the car's speed follow the
/// rigidbody. The form sets engine.
/// </summary>
public abstract class WheelCar : GenericCar
{
	/// <summary>
	/// One wheel: its mesh, its collider and the dust beside it (null when it has none).
	/// </summary>
	public class Wheel
	{
		public WheelCollider collider;
		public Transform transform;
		public ParticleSystem dustParticleSystem;
	}

	/// <summary>
	/// Speed of the car in km/h, shared by every form so the next one starts from it.
	/// </summary>
	public static float carVelocity;

	/// <summary>
	/// True while no wheel touches the ground; a body hit clears it (GenericCar).
	/// </summary>
	public static bool flip;

	/// <summary>
	/// Set when a form's transform animation has finished and cleared when the next form takes the
	/// wheels, so the wheel meshes only turn with their colliders in between.
	/// </summary>
	public static bool playAnimationSuspension;

	protected WheelCarProperties engine;
	protected Wheel wheelFL, wheelFR, wheelRL, wheelRR;

	// Tilt rate in radians per second on the ground; twice that in the air.
	private float tiltSpeed = 1.5f;

	public override void Start()
	{
		base.Start();

		carRigidbody = GetComponent<Rigidbody>();
		IntitializeWheels wheels = GetComponent<IntitializeWheels>();
		wheelFL = NewWheel(wheels.wheelsFL, wheels.wheelsFLCollider, wheels.wheelsParent, "FL");
		wheelFR = NewWheel(wheels.wheelsFR, wheels.wheelsFRCollider, wheels.wheelsParent, "FR");
		wheelRL = NewWheel(wheels.wheelsRL, wheels.wheelsRLCollider, wheels.wheelsParent, "RL");
		wheelRR = NewWheel(wheels.wheelsRR, wheels.wheelsRRCollider, wheels.wheelsParent, "RR");

		TransformController.onCarAnimationComplete += SuspensionOn;
	}

	/// <summary>
	/// The dust of a wheel sits beside the wheels under their parent, named for it (Dust_FL).
	/// </summary>
	private Wheel NewWheel(Transform mesh, WheelCollider collider, Transform parent, string side)
	{
		Wheel wheel = new Wheel();
		wheel.transform = mesh;
		wheel.collider = collider;
		for (int i = 0; i < parent.childCount; i++)
		{
			if (parent.GetChild(i).name.Contains("Dust") && parent.GetChild(i).name.EndsWith(side))
			{
				wheel.dustParticleSystem = parent.GetChild(i).GetComponent<ParticleSystem>();
			}
		}
		return wheel;
	}

	private void OnDestroy()
	{
		TransformController.onCarAnimationComplete -= SuspensionOn;
	}

	private void SuspensionOn(int currentTransform)
	{
		playAnimationSuspension = true;
	}

	/// <summary>
	/// Up drives forward up to the top speed, down brakes while rolling forward and then reverses
	/// up to half of it; the power boost (ItemManager.speedRate) raises torque and top speed.
	/// While LevelController.stopCar holds the car, the wheels brake and input is ignored.
	/// </summary>
	public override void Move(UserInput input)
	{
		// Until Start has run the car has neither wheels nor damage points.
		if (wheelFL == null)
		{
			return;
		}
		base.Move(input);

		if (LevelController.carDead || engine == null)
		{
			return;
		}

		Vector3 velocity = carRigidbody.velocity;
		carVelocity = velocity.magnitude * 3.6f;
		float forwardSpeed = transform.InverseTransformDirection(velocity).z * 3.6f;
		engine.RPM = Mathf.Clamp(forwardSpeed / engine.maxSpeed * engine.maxRPM, -engine.maxRPM, engine.maxRPM);
		flip = !(Grounded(wheelFL) || Grounded(wheelFR) || Grounded(wheelRL) || Grounded(wheelRR));

		float motor = 0;
		float brake = 0;
		if (LevelController.stopCar)
		{
			brake = engine.motorTorque;
		}
		else
		{
			float topSpeed = engine.maxSpeed * ItemManager.speedRate;
			if (input.up)
			{
				if (forwardSpeed < topSpeed)
				{
					motor = engine.motorTorque * ItemManager.speedRate;
				}
			}
			else if (input.down)
			{
				if (forwardSpeed > 1)
				{
					brake = engine.motorTorque;
				}
				else if (forwardSpeed > -topSpeed / 2)
				{
					motor = -engine.motorTorque * ItemManager.speedRate;
				}
			}
			Tilt(input);
		}

		Drive(wheelFL, motor, brake);
		Drive(wheelFR, motor, brake);
		Drive(wheelRL, motor, brake);
		Drive(wheelRR, motor, brake);
	}

	/// <summary>
	/// Right leans the nose down, left lifts it, turning the body about its side axis.
	/// </summary>
	private void Tilt(UserInput input)
	{
		float tilt = (input.right ? 1 : 0) - (input.left ? 1 : 0);
		if (tilt != 0)
		{
			carRigidbody.angularVelocity = transform.right * (tilt * tiltSpeed * (flip ? 2 : 1));
		}
	}

	private bool Grounded(Wheel wheel)
	{
		return wheel.collider != null && wheel.collider.isGrounded;
	}

	/// <summary>
	/// The colliders are gone once the car has been blown apart.
	/// </summary>
	private void Drive(Wheel wheel, float motor, float brake)
	{
		if (wheel.collider == null)
		{
			return;
		}
		wheel.collider.motorTorque = motor;
		wheel.collider.brakeTorque = brake;
		// rpm turns into degrees per second: rpm * 360 / 60.
		if (playAnimationSuspension && wheel.transform != null)
		{
			wheel.transform.Rotate(wheel.collider.rpm * 6 * Time.deltaTime, 0, 0);
		}
	}
}
