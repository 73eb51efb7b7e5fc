using UnityEngine;

/// <summary>
/// Base for popups that slide down from five units above the popup camera and fade in a background;
/// subclasses override PerformClickActions and must call base Start, DisablePopup and OnDestroy.
/// </summary>
public abstract class GenericPopup : MonoBehaviour
{
	
	private IInput inputManager;
	protected ILoader loader;
	
	//This is the GameObject that triggers the popup on Screen
	internal GameObject parent;	
	private ITweenAnimation tween;
	private GameObject PopupBg;
	
 	public virtual void Start()
	{
	//IniatePopup
		PopupBg = (GameObject) Instantiate(Resources.Load<GameObject>("Loading/PopupBg"));
		// The background sits at the popup camera's height so it covers the view while the popup
		// slides in.
		PopupBg.transform.position= new Vector3(0,CameraManagerGlobal.popupCamera.transform.position.y,0);
		tween=Singleton<GameManager>.Instance.GetTweenAnimationManager();
		//set position on the corespondent space
		transform.position=new Vector3(0,CameraManagerGlobal.popupCamera.transform.position.y+5,0);
		//Animating popup IN
		tween.MakeTween(MoveTween.MoveTo,gameObject,0,CameraManagerGlobal.popupCamera.transform.position.y,0,0.5f,iTween.EaseType.linear,false,"EnablePopup",gameObject,0,string.Empty);
		// FadeFrom makes the background appear from transparent over the same half second as the
		// slide.
		tween.MakeTween(FadeTween.FadeFrom,PopupBg,0,0.5f,iTween.EaseType.linear,"OnCompleteTween",null,0,string.Empty);
		
	//initate input manager and loader
		inputManager=Singleton<GameManager>.Instance.GetInputManager();
		// The loader is kept so DestroyPopup can report the close back with the triggering object.
		loader=Singleton<GameManager>.Instance.GetAssetLoader();
	//Overwrite the camera
		//set camera for proper input system
		inputManager.SetCamera(CameraManagerGlobal.popupCamera);
		
	//Sound
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.PopUps_In,false);
	}
	
	//This is called by the loader to assign the GameObject that triggered the popup
	public void SetParent(GameObject _parent)
	{
		// May stay null if never called; DestroyPopup then passes null to the loader.
		parent=_parent;
	}
	
	/// <summary>
	/// Initialize all kind of popup elements, adds event listeners
	/// </summary>
	public virtual void EnablePopup()
	{
		//Listen for buttons events
		inputManager.onButtonUp+=PerformClickActions;
	}
	
	/// <summary>
	/// Disable all elements of the popup, removes event listeners, destroys all children etc
	/// </summary>
	public virtual void DisablePopup()
	{	
		// Runs from both ClosePopup and OnDestroy, so the unsubscribe can happen twice; removing
		// an absent handler is harmless.
		DebugMessages.Write("Disable Popup"+gameObject.name);
		//Stop listening for buttons events
		inputManager.onButtonUp-=PerformClickActions;
	}
	
	//Overwrite onDestroy to remove event listeners
	public virtual void OnDestroy()
	{
		DisablePopup();
	}
	
	/// <summary>
	/// Performs all UI element actions 
	/// </summary>
	/// <param name="button">Button.</param>
	public virtual void PerformClickActions(GameObject button)
	{
		//overwrite this function
	}
	
	/// <summary>
	/// Closes the popup.
	/// </summary>
	public virtual void ClosePopup()
	{
		DebugMessages.Write("CLOSE POPUP "+gameObject.name);
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.PopUps_Out,false);
		DisablePopup();
		// The slide out is quicker than the slide in, and DestroyPopup runs when it ends, so the
		// listener is already removed before the popup leaves.
		tween.MakeTween(MoveTween.MoveTo,gameObject,0,CameraManagerGlobal.popupCamera.transform.position.y+5,0,0.2f,iTween.EaseType.linear,false,"DestroyPopup",gameObject,0,string.Empty);
		tween.MakeTween(FadeTween.FadeTo,PopupBg,0,0.5f,iTween.EaseType.linear,"OnCompleteTween",null,0,string.Empty);
	}
	
	
	/// <summary>
	/// Destroys the popup and the popup bg
	/// Destroys the parent gameobject if the action was triggered from a pick up
	/// </summary>
	public virtual void DestroyPopup()
	{
		// The object is destroyed at the end of this frame, so the loader call below still runs.
		Destroy(gameObject);
		Destroy(PopupBg);
		loader.TriggerPopupWasClosedEvent(parent);
	}
}
