/*
 * Base GUI view that routes button-up input to PerformClickActions while it is enabled. On start
 * it waits for the game manager's input manager and asset loader, points input at the GUI camera,
 * and stays disabled until the loader's interface-loaded event fires. After that, the paired
 * controller disables it around popups and re-enables it.
 */
using UnityEngine;
using System.Collections;

public abstract class GenericInterfaceView : MonoBehaviour {

	private  ILoader assetsLoader;
	protected IInput inputManager;
	protected  GenericInterfaceController correspondingController;
	protected bool viewIsEnabled;
	internal bool clicksEnebled;

	public virtual void Start() {
		StartCoroutine(InitializeGenericInterfaceView());
	}
	private IEnumerator InitializeGenericInterfaceView (){
		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		while(inputManager == null){
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
		while(assetsLoader == null){
			assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
			yield return null;
		}
		correspondingController = gameObject.GetComponent<GenericInterfaceController>();
		if(correspondingController == null){
			Debug.LogError(this + "Make sure a GenericInterfaceController component is added on this Game Object");
			Debug.Break();
		}
		inputManager.SetCamera(CameraManagerGlobal.guiCamera);
		assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
	}	
	/// <summary>
	/// Works as a one-shot handler: it unsubscribes itself before enabling, so a later
	/// interface-loaded event cannot re-enable a view that the controller has disabled.
	/// </summary>
	public virtual void AllWasLoaded(string currentInterface) {	
		assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
		EnableGenericInterfaceView();
	}
	public virtual void EnableGenericInterfaceView (){
		// The viewIsEnabled guard makes repeated enable calls harmless and keeps the camera and
		// click setup from running twice.
		if(viewIsEnabled == false){
			inputManager.SetCamera(CameraManagerGlobal.guiCamera);
			EnableGenericInterfaceClicks();
			viewIsEnabled = true;
		}
	}
	public virtual void DisableGenericInterfaceView (){
		if(viewIsEnabled == true){
			DisableGenericInterfaceClicks();	
			viewIsEnabled = false;
			// On a view without an Animator the call throws, and the catch swallows that, so
			// disabling still completes.
			try{
				gameObject.GetComponent<Animator>().SetTrigger("ReverseAnimation");
			}catch{}
		}
	}	
	public virtual void DisableGenericInterfaceClicks(){
		inputManager.onButtonUp -= PerformClickActions;
		clicksEnebled = false;
	}
	public virtual void EnableGenericInterfaceClicks(){
		// The clicksEnebled flag stops PerformClickActions from being added to onButtonUp twice,
		// which would run each click's actions twice.
		if(clicksEnebled == false){
			clicksEnebled = true;
			inputManager.onButtonUp += PerformClickActions;
		}
	}
	public virtual void OnDestroy() {
		// Detaches the click handler from the shared input manager; skipped if the view never got
		// enabled. A view gone before its interface loaded stops waiting for it.
		DisableGenericInterfaceView();
		if(assetsLoader != null) assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
	}
	public virtual void Update () {

	}
	/// <summary>
	/// Subclasses override this to handle buttons. Calling the base plays the shared popup button
	/// sound.
	/// </summary>
	public virtual void PerformClickActions(GameObject button) {
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.PopUps_Buttons,false);
		
	}
}
