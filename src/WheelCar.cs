using UnityEngine;

// SKELETON
public class WheelCar : GenericCar
{
	public class Wheel
	{
		public WheelCollider collider;
		public Transform transform;
		public ParticleSystem dustParticleSystem;
	}
	public static float carVelocity;
	public static bool flip, playAnimationSuspension;
	protected WheelCarProperties engine;
	protected Wheel wheelFL, wheelFR, wheelRL, wheelRR;
}
