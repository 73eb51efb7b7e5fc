/*
 * Scrolls the object up from its start height, or follows the mouse while Fire1 is held, and wraps
 * back to the start; any input-manager button release unsubscribes, loads the garage scene showing
 * settings and removes this component.
 */
using UnityEngine;

/// <summary>
/// This script controls the Scrolling movement of the credits
/// </summary>

public class CreditsScript : MonoBehaviour {
	
	private float ypoz;
	private float initialPoz;
	
	void Start () {
		initialPoz = transform.position.y;
		Singleton<GameManager>.Instance.GetInputManager().onButtonUp+=PerformClickActions;
	}
	
	void PerformClickActions (GameObject button)
	{
		Singleton<GameManager>.Instance.GetInputManager().onButtonUp-=PerformClickActions;
		
		Singleton<GameManager>.Instance.SetInterfaceToLoad(MenuInterfaces.Settings);
		Singleton<GameManager>.Instance.GetAssetLoader().LoadNewScene(SceneNames.Garage_Small.ToString(),true, LoadingDirection.Default);
		Destroy(this);
	}
	
	void Update ()
	{
		// The check runs before adding, so the offset can pass 13 for one frame: 12.99 plus 0.02
		// shows 13.01, then resets next frame.
		if (ypoz > 13)
			ypoz = 0f;
		
		if (Input.GetButton("Fire1"))
		{
			ypoz += Input.GetAxis("Mouse Y")/10;
		}
		else
		{
			ypoz += Time.deltaTime*0.8f;
		}
		
		transform.position = new Vector3(transform.position.x, initialPoz + ypoz, transform.position.z);
	}
}
