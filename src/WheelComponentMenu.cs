using UnityEngine;

// SKELETON
public class WheelComponentMenu : MonoBehaviour
{
	public static void TriggerUpdateWheelEvent() { }
}
