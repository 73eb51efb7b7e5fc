using UnityEngine;
using System.Collections;

/// <summary>
/// Loads scenes, interfaces (Resources "Interfaces/name") and popups (Resources "Popups/name"). It sits
/// on the GameManager object, which outlives scene loads, so a load's coroutine runs on in the new
/// scene. With autotransition, onMiddleTransitionReached comes once the new scene is in place and
/// onInterfaceWasLoaded a frame later, when the new scene's scripts have started.
/// </summary>
public class AssetsLoaderManager : MonoBehaviour, ILoader
{
	public event MiddleTransitionReached onMiddleTransitionReached;
	public event InterfaceWasLoaded onInterfaceWasLoaded;
	public event PopupWasClosed onPopupWasClosed;

	public void TriggerMiddleTransitionReachedEvent()
	{
		if (onMiddleTransitionReached != null) onMiddleTransitionReached();
	}

	public void TriggerInterfaceWasLoadedEvent(string currentInterface)
	{
		if (onInterfaceWasLoaded != null) onInterfaceWasLoaded(currentInterface);
	}

	public void TriggerPopupWasClosedEvent(GameObject parent)
	{
		if (onPopupWasClosed != null) onPopupWasClosed(parent);
	}

	public void LoadNewInterface(GUIInterfaceNames interfaceName, GameObject interfaceToDestroy, bool autotransition, LoadingDirection direction)
	{
		if (interfaceToDestroy) Destroy(interfaceToDestroy);
		GameObject newInterface = PlaceInterface(interfaceName);
		if (autotransition) StartCoroutine(AnnounceNextFrame(newInterface.name));
	}

	public void LoadNewScene(string sceneName, bool autotransition, LoadingDirection direction)
	{
		StartCoroutine(LoadScene(sceneName, null, autotransition));
	}

	public void LoadInterfaceInNewScene(SceneNames sceneName, GUIInterfaceNames interfaceName, bool autotransition, LoadingDirection direction)
	{
		StartCoroutine(LoadScene(sceneName.ToString(), interfaceName, autotransition));
	}

	/// <summary>
	/// The popup is named exactly popupName, so it can be found by that name, and learns the object it
	/// was opened on.
	/// </summary>
	public void LoadPopup(string popupName, GameObject parent)
	{
		GameObject popup = (GameObject)Instantiate(Resources.Load("Popups/" + popupName));
		popup.name = popupName;
		popup.transform.position = new Vector3(0, CameraManagerGlobal.popupCamera.transform.position.y, 0);
		GenericPopup script = popup.GetComponent<GenericPopup>();
		if (script != null) script.SetParent(parent);
	}

	private GameObject PlaceInterface(GUIInterfaceNames interfaceName)
	{
		GameObject newInterface = (GameObject)Instantiate(Resources.Load("Interfaces/" + interfaceName));
		newInterface.transform.position = new Vector3(0, CameraManagerGlobal.guiCamera.transform.position.y, 0);
		return newInterface;
	}

	private IEnumerator LoadScene(string sceneName, GUIInterfaceNames? interfaceName, bool autotransition)
	{
		Application.LoadLevel(sceneName);
		do {
			yield return null;
		} while (Application.isLoadingLevel || Application.loadedLevelName != sceneName);
		if (autotransition) TriggerMiddleTransitionReachedEvent();
		string loaded = sceneName;
		if (interfaceName != null) loaded = PlaceInterface(interfaceName.Value).name;
		if (autotransition) StartCoroutine(AnnounceNextFrame(loaded));
	}

	private IEnumerator AnnounceNextFrame(string loaded)
	{
		yield return null;
		TriggerInterfaceWasLoadedEvent(loaded);
	}
}
