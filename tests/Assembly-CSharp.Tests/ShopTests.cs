/*
 * Checks the shop on a garage booted straight into it with a chosen coin balance. Coin items take
 * their price from the saved coins and add five of their prop. Cash items, a pack's offer and the
 * "not enough coins" offer all open the confirm popup. OfferedUnpaid runs that popup's shared
 * path: Enter checks the pay code, then Cancel closes the popup.
 */
using UnityEngine;
using Xunit;

// The shop.
public class ShopTests : GarageMenusTest
{
	// The confirm popup opens on the purchase; Enter asks the activity to pay (unpaid), Cancel returns.
	static void OfferedUnpaid(string payCode)
	{
		PopupIsOpen(PopupNames.Confirm_Popup);
		Click(AllButtons.Confirm_EnterButton);
		Assert.True(Paid(payCode));
		Click(AllButtons.Confirm_CancelButton);
		PopupClosed(PopupNames.Confirm_Popup);
	}

	[Fact]
	public void CoinItemsAreBoughtAndPaidItemsAreOfferedUnpaid()
	{
		// With 1000 coins, Power costs 400 (leaving 600) and Time costs 600 (leaving 0).
		BootIntoGarage(MenuInterfaces.Shop, saved => saved.coinsGlobal = 1000);
		Click(AllButtons.Item_Power_Coin);
		Assert.Equal(5, Saved().propPowerCount);
		Assert.Equal(600, Saved().coinsGlobal);
		Assert.Equal("600", TextOf("CoinsText"));
		Click(AllButtons.Item_Time_Coin);
		Assert.Equal(5, Saved().propTimeCount);
		Assert.Equal(0, Saved().coinsGlobal);

		Click(AllButtons.Item_Repair_RMB);
		OfferedUnpaid("TOOL6");
		// The cash offer grants nothing, so the repair count stays 0.
		Assert.Equal(0, Status.savedProperties.propMaintainCount);

		Click(AllButtons.ShopNextPack);
		// The pack change is animated, so the test waits 1.1 s before looking up pages and covers.
		PlayerLoop.Run(1.1f);
		Assert.Null(GameObject.Find("Page_0"));
		Assert.True(GameObject.Find("ShopCover1").renderer.enabled);
		Click("pack2");
		OfferedUnpaid("TOOL2");
		Assert.Equal(0, Status.GetTotalCoins());
		Click(AllButtons.ShopNextPack);
		PlayerLoop.Run(1.1f);
		// A second ShopNextPack comes back to the first page.
		Assert.NotNull(GameObject.Find("Page_0"));
		Assert.Null(GameObject.Find("Page_1"));
	}

	[Theory]
	[InlineData(AllButtons.Item_Power_Coin, 400, true)]
	[InlineData(AllButtons.Item_Power_Coin, 399, false)]
	[InlineData(AllButtons.Item_Time_Coin, 600, true)]
	[InlineData(AllButtons.Item_Time_Coin, 599, false)]
	public void CoinItemsNeedTheirPriceElseTheCoinsOfferOpens(AllButtons item, int coins, bool bought)
	{
		BootIntoGarage(MenuInterfaces.Shop, saved => saved.coinsGlobal = coins);
		Click(item);
		SavedProperties saved = Saved();
		// The data sits on each price boundary: 400 buys Power down to 0, while 399 keeps every
		// coin and opens the offer instead.
		Assert.Equal(bought ? 0 : coins, saved.coinsGlobal);
		// Only one item is clicked per case, so the sum of both counts is 5 when bought and 0 when
		// not.
		Assert.Equal(bought ? 5 : 0, saved.propPowerCount + saved.propTimeCount);
		if (bought) Assert.Null(GameObject.Find(PopupNames.Confirm_Popup.ToString()));
		else
		{
			PopupIsOpen(PopupNames.Confirm_Popup);
			Assert.Equal("金币不足，是否花费8元购买1000金币?", TextOf("ContentText1"));
			// The shortfall offer asks for the same pay code as pack2 in the test above.
			OfferedUnpaid("TOOL2");
		}
	}
}
