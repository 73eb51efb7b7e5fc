/*
 * Checks the skins panel reached from Upgrades2. Tapping a skin puts it on truck 0 and marks its
 * button Selected. The buy button then either pays in coins at once (skin 1 costs 500, so 600
 * leaves 100) or, for the skin priced in yuan, opens the confirm popup, which leaves the saved
 * skin entry, the current skin and the coins unchanged. The second test sets the static tutorial
 * flags before booting, so the gift skin is owned and can be worn without a purchase.
 */
using UnityEngine;
using Xunit;

// The skins panel of the upgrades screen.
public class SkinsTests : GarageMenusTest
{
	static GameObject SkinButton(int skin) { return GameObject.Find("SkinButton_" + skin); }

	/// <summary>
	/// mark names a child of the button, such as "Selected" or "Owned", and only its activeSelf is
	/// read.
	/// </summary>
	static bool Marked(int skin, string mark) { return SkinButton(skin).transform.Find(mark).gameObject.activeSelf; }

	// A touch on a skin: the truck wears it and, unless owned, its buy panel comes.
	static void PreviewSkin(int skin)
	{
		Tap(SkinButton(skin));
		// The test waits 1.1 s so the preview and its panel have finished moving in.
		PlayerLoop.Run(1.1f);
	}

	[Fact]
	public void ASkinIsBoughtWithCoinsAndTheCashSkinGoesThroughTheConfirmPopup()
	{
		BootIntoGarage(MenuInterfaces.Upgrades2, saved => saved.coinsGlobal = 600);
		Click(AllButtons.SkinsButton_Upgrades2);
		PlayerLoop.Run(1.1f);
		Assert.True(Marked(0, "Selected"));
		Assert.Equal("500", SkinButton(1).transform.Find("PriceText").GetComponent<TextMesh>().text);

		PreviewSkin(1);
		Assert.True(Shows(0, "Skin1"));
		Assert.False(Shows(0, "Skin0"));
		Assert.True(Marked(1, "Selected"));
		Assert.Equal("500", TextOf("PriceNumberText"));
		Click(AllButtons.BuyButton_BG);
		PlayerLoop.Run(1.6f);
		// 600 - 500 = 100 coins left after skin 1.
		Assert.Equal(100, Status.GetTotalCoins());
		Assert.Equal("100", TextOf("CoinsText"));
		Assert.Equal(1, Status.GetCurrentSkin());
		Assert.True(Marked(1, "Owned"));

		PreviewSkin(3);
		Assert.True(Shows(0, "Skin3"));
		Assert.Equal("3.00元", TextOf("PriceNumberText"));
		Click(AllButtons.BuyButton_BG);
		PopupIsOpen(PopupNames.Confirm_Popup);
		Click(AllButtons.Confirm_EnterButton);
		Assert.True(Paid("TOOL9"));
		Click(AllButtons.Confirm_CancelButton);
		PopupClosed(PopupNames.Confirm_Popup);
		// carSkins[3] keeps its 2000, so paying through the popup saved nothing.
		Assert.Equal(2000, Status.savedProperties.carSkins[3]);
		Assert.Equal(1, Status.GetCurrentSkin());
		Assert.Equal(100, Status.GetTotalCoins());
	}

	[Fact]
	public void TheFreeSkinTutorialOpensOnTheSkinsAndTheGiftSkinIsWorn()
	{
		// As LevelController arms it after the fifth level.
		Upgrades2Controller.showSkinsPrefab = Upgrades2View.showSkinsTutorial = true;
		// Setting carSkins[2] to 0 is what makes skin 2 show as Owned below.
		BootIntoGarage(MenuInterfaces.Upgrades2, saved => { saved.carSkins[2] = 0; saved.showSkinsPopup = false; });
		PlayerLoop.Run(1.1f);
		// Without PrefabUpgrades, the tutorial has opened on the skins panel instead of the
		// upgrades.
		Assert.Null(GameObject.Find("PrefabUpgrades"));
		Assert.True(Marked(2, "Owned"));
		PopupIsOpen(PopupNames.FreeSkin_Popup);
		Click(AllButtons.CloseButton_StoryPopup);
		PopupClosed(PopupNames.FreeSkin_Popup);

		PreviewSkin(2);
		Assert.Equal(2, Status.GetCurrentSkin());
		Assert.True(Shows(0, "Skin2"));
		Assert.True(Marked(2, "Selected"));
		// An owned skin is worn directly, so no preview panel is cloned.
		Assert.Null(GameObject.Find(MenuInterfaces.Upgrades2_Preview + "(Clone)"));
	}
}
