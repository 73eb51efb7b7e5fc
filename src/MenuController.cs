using UnityEngine;

// SKELETON
public class MenuController : Singleton<MenuController>, IMenuController
{
	public GameObject navigationBar;
	public MenuCarTransformManager menuCarTransformManager;
	public SelectLevelController selectLevelController;
	public GameObject upgradesMenu;
	public TruckUpgradesCheck truckUpgradesCheck;
	public event MenuInterfaceWasLoaded onMenuInterfaceWasLoaded;
	public void TriggerMenuInterfaceWasLoadedEvent(string currentInterface) { }
	public void LoadMenu(MenuInterfaces menuInterface, GameObject interfaceToDestroy, float wait = 0f) { }
	public MenuInterfaces GetLastScene() { return MenuInterfaces.Null; }
	public void SetLastScene(MenuInterfaces _lastInterface) { }
	public MenuInterfaces GetCurrentInterface() { return MenuInterfaces.Null; }
	public void StartAnimation(AnimTriggers trigger) { }
}
