using System.Linq;
using UnityEngine;
using Xunit;

// The title screen of the garage: the daily replay bonus, its buttons and the exit confirmation.
public class TitleScreenTests : GarageScene
{
	static bool Called(string method) { return AndroidJavaObject.calls.Any(c => c.method == method); }

	[Fact]
	public void BonusButtonsAndExitConfirmation()
	{
		BootIntoGarage(MenuInterfaces.TitleScreen, record => record.coinsGlobal = 1000);
		// A first day's bonus: the reward popup shows it, and it is added and saved.
		RewardPopUp reward = GameObject.Find("Reward_PopUp").GetComponent<RewardPopUp>();
		Assert.Equal("NOT PLAYED", reward.yesterday.text);
		Assert.Equal("50 COINS", reward.today.text);
		Assert.Equal(1050, Saved().coinsGlobal);

		Click(AllButtons.BackButton_TitleScreen);
		Assert.True(Called("MoreGames"));

		Animator platform = GameObject.Find("RoundPlatform").GetComponent<Animator>();
		Input.SetKey(KeyCode.Escape, true);
		PopupIsOpen(PopupNames.ExitConfirmation_Popup);
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal("StartIntroReverse", platform.triggers.Last());
		Click(AllButtons.YesButton_ConfirmationPopup);
		Assert.True(Called("ExitGame"));
		Click(AllButtons.NoButton_ConfirmationPopup);
		Until(() => !GameObject.Find("ExitConfirmation_Popup"), "the popup closed");
		Assert.Equal("StartIntro", platform.triggers.Last());

		// The title screen listens again; Play leaves it for the car preview, and the truck stops
		// changing form by itself.
		MenuCarTransformManager truck = Menus.menuCarTransformManager;
		Assert.True(truck.IsInvoking("AutoTransform"));
		Click(AllButtons.PlayButton_TitleScreen);
		MenuIsOpen(MenuInterfaces.Upgrades1);
		Assert.False(GameObject.Find("TitleScreen"));
		Assert.False(truck.IsInvoking("AutoTransform"));
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The streak day after the last bonus day; once given, the wait until tomorrow instead.
	[Theory]
	[InlineData(-1, 2, "3")]
	[InlineData(-1, 6, "6")]
	[InlineData(-2, 4, "0")]
	public void ReplayBonusStreak(int lastBonusDay, int streakDay, string expected)
	{
		PlayerPrefs.SetString("ReplayBonusDate", System.DateTime.Today.AddDays(lastBonusDay).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt("ReplayBonusDay", streakDay);
		Assert.Equal(expected, ReplayBonusManager.GetTimeDifference());
		Assert.Matches(@"^(0\d|1\d|2[0-3]):[0-5]\d:[0-5]\d$", ReplayBonusManager.GetTimeDifference());
	}
}
