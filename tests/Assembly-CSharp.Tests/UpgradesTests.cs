/*
 * Checks the Upgrades2 screen for car 0, and for car 1 in the tutorial. UpgradeButton finds a
 * button under PrefabUpgrades by upgrade and colour index. Preview taps it, plays the truck's
 * transform and waits for the buy panel. Colour 0 of upgrade 1 costs 400 while colour 1 shows
 * Locked, then 500 once colour 0 is owned. Buying writes 0 into carUpgrades[car][upgrade][colour],
 * while an entry left unbought keeps its price. The quick-upgrade popup only asks for a payment
 * and changes nothing. Buying every remaining colour spends the coins exactly, maxes the car and
 * hides the quick button.
 */
using UnityEngine;
using Xunit;

// The upgrades screen (Upgrades2).
public class UpgradesTests : GarageMenusTest
{
	static GameObject UpgradeButton(int upgrade, int colour)
	{
		return GameObject.Find("PrefabUpgrades").transform.Find("Upgrade_" + upgrade + "/Buttons/UpgradeButton_" + colour).gameObject;
	}

	static string PriceOn(int upgrade, int colour)
	{
		return UpgradeButton(upgrade, colour).transform.Find("PriceText").GetComponent<TextMesh>().text;
	}

	// A touch on an upgrade: the truck plays its change, the buy panel comes and takes touches.
	static void Preview(int upgrade, int colour)
	{
		Tap(UpgradeButton(upgrade, colour));
		// The preview starts with the truck's transform, which has to play before the panel
		// arrives.
		PlayTransform();
		PlayerLoop.Run(0.5f);
	}

	[Fact]
	public void APreviewIsCancelledOrBoughtWithCoinsAndQuickUpgradeIsOfferedUnpaid()
	{
		BootIntoGarage(MenuInterfaces.Upgrades2, saved => saved.coinsGlobal = 6000);
		Assert.Equal("400", PriceOn(1, 0));
		Assert.Equal("Locked", PriceOn(1, 1));

		Preview(1, 0);
		Assert.True(Shows(0, "Upgrade1/Colour0"));
		// While previewing, the truck shows the new part and hides Upgrade0.
		Assert.False(Shows(0, "Upgrade0"));
		Assert.True(Shows(0, "Wheel_FL/Wheel1"));
		Assert.Equal("400", TextOf("PriceNumberText"));
		Click(AllButtons.CancelButton_BG);
		// Cancel plays the transform back to the old part and front wheel.
		PlayTransform();
		Assert.True(Shows(0, "Upgrade0"));
		Assert.True(Shows(0, "Wheel_FL/Wheel0"));
		PlayerLoop.Run(0.5f);
		// Half a second later, the preview panel is gone.
		Assert.Null(GameObject.Find(MenuInterfaces.Upgrades2_Preview + "(Clone)"));

		Preview(1, 0);
		Click(AllButtons.BuyButton_BG);
		PlayerLoop.Run(1.1f);
		SavedProperties saved = Saved();
		// 6000 - 400 = 5600.
		Assert.Equal(5600, saved.coinsGlobal);
		Assert.Equal(0, saved.carUpgrades[0][1][0]);
		Assert.Equal("5600", TextOf("CoinsText"));
		Assert.True(UpgradeButton(1, 0).transform.Find("Owned").gameObject.activeSelf);
		// Owning colour 0 unlocks colour 1 at 500.
		Assert.Equal("500", PriceOn(1, 1));
		Assert.True(Shows(0, "Upgrade1"));

		PlayerLoop.Run(0.5f);
		Click(AllButtons.QuickButton_Upgrades2);
		PopupIsOpen(PopupNames.QuickLevel_Popup);
		Click(AllButtons.Quick_EnterButton);
		Assert.True(Paid("TOOL8"));
		Click(AllButtons.Quick_CancelButton);
		PopupClosed(PopupNames.QuickLevel_Popup);
		// The popup's payment request leaves the car short of max and the coins at 5600.
		Assert.False(Status.isMaxByCurrentCar(0));
		Assert.Equal(5600, Status.GetTotalCoins());

		// Every colour of upgrades 1 and 2 bought: the car is at its max and the quick offer goes.
		foreach (var (upgrade, colour) in new[] { (1, 1), (1, 2), (1, 3), (2, 0), (2, 1), (2, 2), (2, 3) })
		{
			Preview(upgrade, colour);
			Click(AllButtons.BuyButton_BG);
			PlayerLoop.Run(1.6f);
		}
		// The seven remaining colours cost exactly the 5600 left.
		Assert.Equal(0, Saved().coinsGlobal);
		Assert.True(Status.isMaxByCurrentCar(0));
		Assert.False(Menus.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.activeSelf);
	}

	[Theory]
	[InlineData(400, true)]
	[InlineData(399, false)]
	public void AnUpgradeNeedsItsPriceInCoinsElseTheShopIsOffered(int coins, bool bought)
	{
		BootIntoGarage(MenuInterfaces.Upgrades2, saved => saved.coinsGlobal = coins);
		Preview(1, 0);
		if (bought)
		{
			Click(AllButtons.BuyButton_BG);
			PlayerLoop.Run(1.1f);
			Assert.Equal(0, Saved().carUpgrades[0][1][0]);
			Assert.Equal(0, Saved().coinsGlobal);
			return;
		}
		// At 399 coins, one short of 400, the buy button turns into a request for coins, and its
		// recharge button opens the shop.
		Assert.Equal("Get coins", TextOf("BuyButtonText"));
		Click(AllButtons.Rech_Button_Upgrades2);
		MenuIsOpen(MenuInterfaces.Shop);
		Assert.Equal(coins, Status.GetTotalCoins());
		// The entry keeps its price of 400, so nothing was bought, and the truck is back on
		// Upgrade0.
		Assert.Equal(400, Status.savedProperties.carUpgrades[0][1][0]);
		Assert.True(Shows(0, "Upgrade0"));
	}

	[Fact]
	public void TheFreeUpgradeTutorialGivesTheGunItsFirstUpgrade()
	{
		// As LevelController arms it after the first level.
		Upgrades2View.showUpgradesTutorial = true;
		// A value of -1 in car 1's first upgrade entry makes the button read "Free".
		BootIntoGarage(MenuInterfaces.Upgrades2, saved => saved.carUpgrades[1][1][0] = -1);
		PlayTransform();
		Assert.Equal("Gun", TextOf("TruckNameText"));
		Assert.Equal("Free", PriceOn(1, 0));
		PopupIsOpen(PopupNames.FreeUpgrade_Popup);
		Click(AllButtons.CloseButton_StoryPopup);
		PopupClosed(PopupNames.FreeUpgrade_Popup);

		Preview(1, 0);
		Assert.Equal("Free", TextOf("PriceNumberText"));
		Click(AllButtons.BuyButton_BG);
		PlayerLoop.Run(1.1f);
		// The free upgrade is saved as bought with coins still 0, and the tutorial flag is cleared
		// afterwards.
		Assert.Equal(0, Saved().carUpgrades[1][1][0]);
		Assert.Equal(0, Saved().coinsGlobal);
		Assert.True(Shows(1, "Upgrade1"));
		Assert.False(Upgrades2View.showUpgradesTutorial);
	}
}
