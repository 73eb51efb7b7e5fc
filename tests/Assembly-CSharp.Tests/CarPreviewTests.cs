/*
 * Tests the Upgrades1 car preview in the garage. The first test presses a form button, cycles the
 * cars and checks which body and cover are shown, then checks that confirming the gift only sends
 * a pay request and grants nothing. The theory checks that each navigation button opens its menu
 * and removes Upgrades1.
 */
using UnityEngine;
using Xunit;

// The car preview (Upgrades1).
public class CarPreviewTests : GarageMenusTest
{
	[Fact]
	public void FormButtonsTransformTheTruckAndTheGiftIsOfferedUnpaid()
	{
		BootIntoGarage(MenuInterfaces.Upgrades1);

		// After the drill form button and its transform animation, body 2 must be active, body 0
		// hidden, and only the matching cover, Cover2, present.
		Click(AllButtons.Drill_2_Trans_Button);
		PlayTransform();
		Assert.True(Body(2).activeSelf);
		Assert.False(Body(0).activeSelf);
		Assert.NotNull(GameObject.Find("Cover2"));
		Assert.Null(GameObject.Find("Cover0"));

		// Two next-car presses, each with its transform animation played out, end back on body 0
		// with the name "Truck".
		Click(AllButtons.NextCarButton_Upgrades);
		PlayTransform();
		Click(AllButtons.NextCarButton_Upgrades);
		PlayTransform();
		Assert.True(Body(0).activeSelf);
		Assert.Equal("Truck", TextOf("TruckNameText"));

		Click(AllButtons.Gift_Button);
		PopupIsOpen(PopupNames.Confirm_Popup);
		Click(AllButtons.Confirm_EnterButton);
		// Confirming sends the TOOL12 pay request, but cancelling afterwards leaves buyGift false,
		// no power items and 0 coins, so nothing is given before payment.
		Assert.True(Paid("TOOL12"));
		Click(AllButtons.Confirm_CancelButton);
		PopupClosed(PopupNames.Confirm_Popup);
		Assert.False(Status.savedProperties.buyGift);
		Assert.Equal(0, Status.savedProperties.propPowerCount);
		Assert.Equal("0", TextOf("CoinsText"));
	}

	[Theory]
	[InlineData(AllButtons.UpgradeButton_Upgrades, MenuInterfaces.Upgrades2)]
	[InlineData(AllButtons.NextButton_Upgrades, MenuInterfaces.LevelSelect)]
	[InlineData(AllButtons.BackButton_Menu, MenuInterfaces.TitleScreen)]
	public void ButtonsOpenTheirMenus(AllButtons button, MenuInterfaces menu)
	{
		BootIntoGarage(MenuInterfaces.Upgrades1);
		Click(button);
		MenuIsOpen(menu);
		// The Upgrades1 object must be gone, so the new menu replaces the preview rather than
		// opening over it.
		Assert.Null(GameObject.Find(MenuInterfaces.Upgrades1.ToString()));
	}
}
