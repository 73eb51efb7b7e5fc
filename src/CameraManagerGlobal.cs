using UnityEngine;

/// <summary>
/// On the boot scene's camera holder: publishes its GUI and popup cameras for every scene and keeps
/// the holder across scene loads. mainCamera is set by the level's controller.
/// </summary>
public class CameraManagerGlobal : MonoBehaviour
{
	public static Camera guiCamera, popupCamera, mainCamera;

	public Camera gui;
	public Camera popup;

	void Awake()
	{
		guiCamera = gui;
		popupCamera = popup;
		DontDestroyOnLoad(gameObject);
	}
}
