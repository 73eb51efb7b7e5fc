using UnityEngine;
// This scripts contains all functions that should be accesible from everyware
public class GeneralFunctions : MonoBehaviour
{
	//start native loading indicator of the device	
	public static void StartLoadingIndicator()
	{
		Handheld.StartActivityIndicator ();
	}
	
	//stop native loading indicator of the device	
	public static void StopLoadingIndicator()
	{
		Handheld.StopActivityIndicator ();
	}

	// The component of the object with this name, or null while no such object is in the scene.
	public static T FindComponent<T>(string name) where T : Component
	{
		GameObject found = GameObject.Find(name);
		return found != null ? found.GetComponent<T>() : null;
	}
	
	public static bool IsMobile()
	{	
		//Check if the Android or iPad platform
		if(Application.platform == RuntimePlatform.IPhonePlayer 
		   || Application.platform == RuntimePlatform.Android
		   || Application.platform == RuntimePlatform.WP8Player)
			return true;
		
		// In the editor, any active touch, such as from a connected device, counts as mobile.
		if(Application.platform == RuntimePlatform.OSXEditor 
		   || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(Input.touchCount!=0)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Converts a world point to screen
	/// </summary>
	/// <returns>The to screen.</returns>
	/// <param name="point3D">Point3 d.</param>
	/// <param name="_camera">Camera.</param>
	public static Vector2 WorldToScreen(Vector3 point3D, Camera _camera)
	{
		return _camera.WorldToScreenPoint(point3D);
	}
	
	/// <summary>
	/// Convert a screen point to world using camera z negative offset
	/// </summary>
	/// <returns>The to world.</returns>
	/// <param name="point2D">Point2 d.</param>
	/// <param name="_camera">Camera.</param>
	public static Vector3 ScreenToWorld(Vector2 point2D, Camera _camera)
	{
		// Using minus the camera z as depth lands the point on the z = 0 plane when the camera
		// looks along z.
		return _camera.ScreenToWorldPoint(new Vector3(point2D.x,point2D.y,-_camera.transform.position.z));
	}
}
