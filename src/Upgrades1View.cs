/*
 * Handles clicks on the first upgrades menu: navigation to the title, level select or second
 * upgrades menu, car selection, and a gift purchase popup. Start runs the base setup and a
 * coroutine that polls each frame until an Upgrades1Controller is on the same object. Car-related
 * clicks go to that controller. Navigation turns off the whole view, while car buttons turn off
 * only clicks.
 */
using System.Collections;
using UnityEngine;

public class Upgrades1View : GenericMenuInterfaceView
{
	Upgrades1Controller upgradesController;

	public override void Start()
	{
		base.Start();
		StartCoroutine(InitializeUpgrade1View());
	}

	IEnumerator InitializeUpgrade1View()
	{
		upgradesController = gameObject.GetComponent<Upgrades1Controller>();
		// A click on a car button that arrives before this loop finds the controller throws.
		while (upgradesController == null)
		{
			upgradesController = gameObject.GetComponent<Upgrades1Controller>();
			yield return null;
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == AllButtons.BackButton_Menu.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
			menuController.LoadMenu(MenuInterfaces.TitleScreen, gameObject);
			DisableGenericInterfaceView();
		}
		if (button.name == AllButtons.NextButton_Upgrades.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			menuController.LoadMenu(MenuInterfaces.LevelSelect, gameObject);
			// Resets the menu car to transform 0 while moving to level select.
			Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(0, false);
			DisableGenericInterfaceView();
		}
		if (button.name == AllButtons.UpgradeButton_Upgrades.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			menuController.LoadMenu(MenuInterfaces.Upgrades2, gameObject);
			DisableGenericInterfaceView();
		}
		// The four transform buttons share one path: the controller receives the button name and
		// works out the car from it.
		if (button.name == AllButtons.Normal_0_Trans_Button.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
			upgradesController.TruckButtonClicked(button.name);
			// Turns off clicks only and leaves the view shown; something else has to turn them
			// back on.
			DisableGenericInterfaceClicks();
		}
		if (button.name == AllButtons.Helicopter_3_Trans_Button.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
			upgradesController.TruckButtonClicked(button.name);
			DisableGenericInterfaceClicks();
		}
		if (button.name == AllButtons.Drill_2_Trans_Button.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
			upgradesController.TruckButtonClicked(button.name);
			DisableGenericInterfaceClicks();
		}
		if (button.name == AllButtons.Gun_1_Trans_Button.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
			upgradesController.TruckButtonClicked(button.name);
			DisableGenericInterfaceClicks();
		}
		if (button.name == AllButtons.NextCarButton_Upgrades.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Arrow);
			// Steps the selected car by +1 or -1.
			upgradesController.ChangeTruck(1);
			DisableGenericInterfaceClicks();
		}
		if (button.name == AllButtons.PreviousCarButton_Upgrades.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Arrow);
			upgradesController.ChangeTruck(-1);
			DisableGenericInterfaceClicks();
		}
		if (button.name == AllButtons.Gift_Button.ToString())
		{
			// Set before the popup loads so that the popup sees this purchase type.
			ShopController.PurchaseType = 8;
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			DisableGenericInterfaceView();
			Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Confirm_Popup.ToString(), gameObject);
		}
	}
}
