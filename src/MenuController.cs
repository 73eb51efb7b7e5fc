using UnityEngine;
using System.Collections;

/// <summary>
/// The garage scene's controller: opens the menus (Resources MenuInterfaces/name) one after the
/// other and plays the round platform's animations.
/// </summary>
public class MenuController : Singleton<MenuController>, IMenuController
{
	public GameObject navigationBar;
	public MenuCarTransformManager menuCarTransformManager;
	public SelectLevelController selectLevelController;
	public GameObject upgradesMenu;
	public TruckUpgradesCheck truckUpgradesCheck;

	public event MenuInterfaceWasLoaded onMenuInterfaceWasLoaded;

	private MenuInterfaces lastInterface;
	private MenuInterfaces currentInterface;

	/// <summary>
	/// Opens the menu GameManager asks for, the title screen when it asks for none.
	/// </summary>
	void Start()
	{
		Singleton<GameManager>.Instance.SetMenuManager(this);
		MenuInterfaces menu = Singleton<GameManager>.Instance.GetInterfaceToLoad();
		LoadMenu(menu == MenuInterfaces.Null ? MenuInterfaces.TitleScreen : menu, null);
	}

	public void TriggerMenuInterfaceWasLoadedEvent(string currentInterface)
	{
		if (onMenuInterfaceWasLoaded != null)
			onMenuInterfaceWasLoaded(currentInterface);
	}

	public void LoadMenu(MenuInterfaces menuInterface, GameObject interfaceToDestroy, float wait = 0f)
	{
		// Leaving the title screen stops the showcase truck changing form by itself.
		if (currentInterface == MenuInterfaces.TitleScreen)
			menuCarTransformManager.StopAutotransform();
		lastInterface = currentInterface;
		currentInterface = menuInterface;
		StartCoroutine(OpenMenu(menuInterface, interfaceToDestroy, wait));
	}

	IEnumerator OpenMenu(MenuInterfaces menuInterface, GameObject interfaceToDestroy, float wait)
	{
		if (wait > 0)
			yield return new WaitForSeconds(wait);
		if (interfaceToDestroy != null)
			Destroy(interfaceToDestroy);
		// The upgrades panel belongs to Upgrades2 and stays while the shop opened from it is shown.
		if (upgradesMenu != null && menuInterface != MenuInterfaces.Shop && menuInterface != MenuInterfaces.Upgrades2)
			Destroy(upgradesMenu);
		if (menuInterface == MenuInterfaces.Upgrades2 && upgradesMenu == null)
			upgradesMenu = (GameObject)Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Upgrades2_Menu));
		GameObject menu = Open(menuInterface);

		// The menu's controller adds its view in Start; a frame later the view listens from its own
		// Start and the controller has found its view.
		while (menu != null && menu.GetComponent<GenericMenuInterfaceView>() == null)
			yield return null;
		yield return null;
		yield return null;
		TriggerMenuInterfaceWasLoadedEvent(menuInterface.ToString());
	}

	// Named as the menu, since the popups find the menus by name; the Upgrades2 panel keeps its clone name.
	GameObject Open(MenuInterfaces menuInterface)
	{
		GameObject menu = (GameObject)Instantiate(Resources.Load("MenuInterfaces/" + menuInterface));
		menu.name = menuInterface.ToString();
		return menu;
	}

	public MenuInterfaces GetLastScene()
	{
		return lastInterface;
	}

	public void SetLastScene(MenuInterfaces _lastInterface)
	{
		lastInterface = _lastInterface;
	}

	public MenuInterfaces GetCurrentInterface()
	{
		return currentInterface;
	}

	public void StartAnimation(AnimTriggers trigger)
	{
		GameObject.Find("RoundPlatform").GetComponent<Animator>().SetTrigger(trigger.ToString());
	}
}
