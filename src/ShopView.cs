/*
 * Routes clicks on the shop menu to sounds, menu changes, page turns and purchases. Each click
 * first runs the base handler and is then checked against every condition in turn with no else, so
 * a name that matches several conditions triggers each of them. Navigation buttons load another
 * menu and turn off this view. Page and purchase buttons pass the button name or a page step to
 * the ShopController that Start fetched from the same object.
 */
using UnityEngine;

public class ShopView : GenericMenuInterfaceView
{
	ShopController shopController;

	private bool fbLikeClicked = false;
	private bool fbShareClicked = false;

	public override void Start()
	{
		base.Start();
		shopController = gameObject.GetComponent<ShopController>();
	}

	public override void PerformClickActions(GameObject button)
	{
		DebugMessages.Write("button pressed " + button.name);
		base.PerformClickActions(button);

		// Upgrades2View assigns its static quick-button references in its Start; until then they
		// are null and these lines throw.
		if (button.name == AllButtons.BackButton_Menu.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
			menuController.LoadMenu(MenuInterfaces.Upgrades2, gameObject);
            Upgrades2View.QuickButtonText.GetComponent<TextMesh>().text = "一键强化";
            Upgrades2View.QuickButtonText.SetActive(true);
            Upgrades2View.QuickButton_Upgrades2.SetActive(true);
			DisableGenericInterfaceView();
		}

		if (button.name == AllButtons.NextButton_Upgrades2.ToString())
		{
            Debug.Log("LevelSelect");
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			menuController.LoadMenu(MenuInterfaces.LevelSelect, gameObject);
			DisableGenericInterfaceView();
		}

		if (button.name == AllButtons.UpgradesButton_Upgrades2.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			Debug.Log("Upgrade");
			menuController.LoadMenu(MenuInterfaces.Upgrades2, gameObject);
			DisableGenericInterfaceView();
            Upgrades2View.QuickButtonText.GetComponent<TextMesh>().text = "一键强化";
            Upgrades2View.QuickButtonText.SetActive(true);
            Upgrades2View.QuickButton_Upgrades2.SetActive(true);
		}

		if (button.name == AllButtons.SkinsButton_Upgrades2.ToString())
		{
			Debug.Log("skins");
            Upgrades2Controller.showSkinsPrefab = true;
			menuController.LoadMenu(MenuInterfaces.Upgrades2, gameObject);
			DisableGenericInterfaceView();
            // Same navigation as the upgrades button, but it sets the static skins flag first and
            // uses different label text.
            Upgrades2View.QuickButtonText.GetComponent<TextMesh>().text = "一键解锁";
            Upgrades2View.QuickButtonText.SetActive(true);
            Upgrades2View.QuickButton_Upgrades2.SetActive(true);
		}

		// Matching is case sensitive: "ShopNextPack" contains neither "Page" nor "pack", so it
		// reaches only its own branch below.
		if (button.name.Contains("Page"))
		{
			shopController.ChangePage(button.name);
		}

		if (button.name.Contains("pack"))
		{
			shopController.Buy(button.name);
		}

		if (button.name == AllButtons.ShopNextPack.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Shop_Page);
			// Passes a relative step, +1 forward and -1 back, unlike the name-based overload
			// above.
			shopController.ChangePage(1);
		}

		if (button.name == AllButtons.ShopPreviousPack.ToString())
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Shop_Page);
			shopController.ChangePage(-1);
		}

		// The six item buttons all hand their own name to Buy, which decides what is bought.
		if (button.name == AllButtons.Item_Power_RMB.ToString())
		{
			shopController.Buy(button.name);
		}

		if (button.name == AllButtons.Item_Power_Coin.ToString())
		{
			shopController.Buy(button.name);
		}

		if (button.name == AllButtons.Item_Repair_RMB.ToString())
		{
			shopController.Buy(button.name);
		}

		if (button.name == AllButtons.Item_Repair_Coin.ToString())
		{
			shopController.Buy(button.name);
		}

		if (button.name == AllButtons.Item_Time_RMB.ToString())
		{
			shopController.Buy(button.name);
		}

		if (button.name == AllButtons.Item_Time_Coin.ToString())
		{
			shopController.Buy(button.name);
		}
	}
}
