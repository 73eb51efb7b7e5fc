/*
 * Base controller for a GUI interface. On start it waits for the game manager's asset loader, then
 * pairs with the GenericInterfaceView on the same object and forwards interface, scene and popup
 * loads to that loader. LoadPopup disables the view, and the loader's popup-closed event enables
 * it again.
 */
using UnityEngine;
using System.Collections;
 
public abstract class GenericInterfaceController : MonoBehaviour {
	
	protected ILoader loader;
	protected GenericInterfaceView correspondingView;

	public virtual  void Start() {
		StartCoroutine(InitializeGenericInterfaceController());
	}
	private IEnumerator InitializeGenericInterfaceController (){
		// Polls the game manager once per frame until it returns a loader. Even when the first
		// call succeeds, the coroutine still yields one frame before it continues.
		while(loader == null){
			loader = Singleton<GameManager>.Instance.GetAssetLoader();
			yield return null;
		}
		correspondingView = gameObject.GetComponent<GenericInterfaceView>();
		if(correspondingView == null){
			Debug.LogError(this + "Make sure a GenericInterfaceView component is added on this Game Object");
			Debug.Break();
		}
		loader.onPopupWasClosed += EnableViewInterface;
	}
	/// <summary>
	/// Every subscribed controller receives this event, so only the controller whose own game
	/// object matches the argument re-enables its view.
	/// </summary>
	public virtual void EnableViewInterface(Object parent) {
		if(parent == gameObject)
			correspondingView.EnableGenericInterfaceView();
	}
	public void DisableVIewInterface(){
		correspondingView.DisableGenericInterfaceView();
	}
	public virtual void OnDestroy() {
		// The catch swallows the exception thrown when the object is destroyed before a loader was
		// ever found.
		try{
		loader.onPopupWasClosed -= EnableViewInterface;
		}catch{}
	}
	public virtual void LoadNewInterface(GUIInterfaceNames interfaceName, GameObject interfaceToDestroy, bool autotransition, LoadingDirection direction){
		loader.LoadNewInterface(interfaceName,interfaceToDestroy,autotransition, direction);
	}
	public virtual void LoadNewScene(string sceneName ,bool autotransition, LoadingDirection direction){	
		loader.LoadNewScene(sceneName,autotransition,direction);
	}
	public virtual void LoadInterfaceInNewScene(SceneNames sceneName, GUIInterfaceNames interfaceName, bool autotransition , LoadingDirection direction){
		loader.LoadInterfaceInNewScene(sceneName, interfaceName, autotransition, direction);
	}
	public virtual void LoadPopup(string popupName, GameObject parent){
		correspondingView.DisableGenericInterfaceView();
		loader.LoadPopup(popupName, parent);
	}
}
