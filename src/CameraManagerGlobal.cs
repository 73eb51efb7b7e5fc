using UnityEngine;

// SKELETON
public class CameraManagerGlobal : MonoBehaviour
{
	public static Camera guiCamera, popupCamera, mainCamera;
}
