using UnityEngine;
using System.Collections;

/// <summary>
/// A picked-up collectable flies to its HUD text, shrinking, then goes.
/// </summary>
public class ColectablesAnimation : MonoBehaviour
{
	public float flightTime = 0.5f;

	public void ColectableAnimation(Vector3 hudPosition)
	{
		StartCoroutine(FlyToHud(hudPosition));
	}

	IEnumerator FlyToHud(Vector3 hudPosition)
	{
		Vector3 start = transform.position;
		Vector3 startScale = transform.localScale;
		for (float t = 0; t < flightTime; t += Time.deltaTime)
		{
			// The HUD is drawn by the GUI camera: the text's screen point is taken back into the
			// level through the main camera, at the pickup's distance, as the camera moves on.
			Vector3 screenPoint = CameraManagerGlobal.guiCamera.WorldToScreenPoint(hudPosition);
			screenPoint.z = CameraManagerGlobal.mainCamera.WorldToScreenPoint(start).z;
			transform.position = Vector3.Lerp(start, CameraManagerGlobal.mainCamera.ScreenToWorldPoint(screenPoint), t / flightTime);
			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, t / flightTime);
			yield return null;
		}
		Destroy(gameObject);
	}
}
