using UnityEngine;

// SKELETON
public class AssetsLoaderManager : MonoBehaviour, ILoader
{
	public event MiddleTransitionReached onMiddleTransitionReached;
	public event InterfaceWasLoaded onInterfaceWasLoaded;
	public event PopupWasClosed onPopupWasClosed;
	public void TriggerMiddleTransitionReachedEvent() { }
	public void TriggerInterfaceWasLoadedEvent(string currentInterface) { }
	public void TriggerPopupWasClosedEvent(GameObject parent) { }
	public void LoadNewInterface(GUIInterfaceNames interfaceName, GameObject interfaceToDestroy, bool autotransition, LoadingDirection direction) { }
	public void LoadNewScene(string sceneName, bool autotransition, LoadingDirection direction) { }
	public void LoadInterfaceInNewScene(SceneNames sceneName, GUIInterfaceNames interfaceName, bool autotransition, LoadingDirection direction) { }
	public void LoadPopup(string popupName, GameObject parent) { }
}
