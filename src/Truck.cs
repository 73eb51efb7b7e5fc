using UnityEngine;

// SKELETON
public class Truck : WheelCar
{
}
