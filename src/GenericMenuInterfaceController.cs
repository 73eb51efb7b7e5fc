/*
 * Extends the interface controller. Besides the base loader wait, it moves the interface to y =
 * 1000 and polls the game manager each frame until a menu manager is returned.
 */
using UnityEngine;
using System.Collections;

public class GenericMenuInterfaceController : GenericInterfaceController {

	internal IMenuController menuController;
	
	public override void Start() {
		base.Start();
		StartCoroutine(InitializeGenericMenuInterfaceController());
	}
	private IEnumerator InitializeGenericMenuInterfaceController (){	
		transform.position = new Vector3(0,1000,0);
		menuController = Singleton<GameManager>.Instance.GetMenuManager();
		while(menuController == null){
			menuController = Singleton<GameManager>.Instance.GetMenuManager();
			yield return null;
		}
	}
}
