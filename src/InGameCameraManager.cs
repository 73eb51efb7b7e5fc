using UnityEngine;

// SKELETON
public class InGameCameraManager : MonoBehaviour
{
	public void ChangeCamera(Keys key) { }
}
