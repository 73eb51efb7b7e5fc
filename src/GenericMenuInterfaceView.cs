/*
 * Menu view that also listens to the menu manager's menu-interface-loaded event, so either that
 * event or the base interface-loaded event enables it.
 */
using UnityEngine;
using System.Collections;

public class GenericMenuInterfaceView : GenericInterfaceView {

	internal IMenuController menuController;
	
	public override void Start() {
		StartCoroutine(InitializeGenericMenuInterfaceView());	
		base.Start();
	}
	private IEnumerator InitializeGenericMenuInterfaceView (){
		menuController = Singleton<GameManager>.Instance.GetMenuManager();
		while(menuController == null){
			menuController = Singleton<GameManager>.Instance.GetMenuManager();
			yield return null;
		}
		menuController.onMenuInterfaceWasLoaded += AllWasLoaded;
	}
	/// <summary>
	/// Unsubscribes from the menu event, then the base call unsubscribes from the loader event, so
	/// whichever event fires first clears both handlers.
	/// </summary>
	public override void AllWasLoaded(string currentInterface) {
		menuController.onMenuInterfaceWasLoaded -= AllWasLoaded;
		base.AllWasLoaded(currentInterface);
	}
	public override void PerformClickActions(GameObject button) {
		base.PerformClickActions(button);
	}
}
