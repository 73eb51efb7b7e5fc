using UnityEngine;

// SKELETON
public class WheelCarProperties
{
	public float maxRPM, RPM;
	public WheelCarProperties(float a, float b, float c) { }
}
