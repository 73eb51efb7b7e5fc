using UnityEngine;
using Xunit;

public class LevelEndTests : LevelScene
{
	static SavedProperties Saved()
	{
		return GameManager.Instance.GetSaveManager().Load();
	}

	static Level SavedLevel(int world, int level)
	{
		return Saved().NewPacks[0].worlds[world].levels[level];
	}

	// The completed popup shows the level's coins and the new total; coins and XP are
	// added, the level is done and the next one unlocked in the save; Next goes to the garage's upgrades.
	[Fact]
	public void FinishPaysAndUnlocksTheNextLevel()
	{
		StartLevel(edit: saved => saved.coinsGlobal = 40);
		SendTrigger(Find("Coins"));
		SendTrigger(Find("Artefact"));
		SendTrigger(Find("Finish"));
		Popup("LevelCompleted_Popup");
		Assert.Equal("1", Text("CoinsValueText"));
		Assert.Equal("41", Text("TotalCoinsValueText"));
		Assert.Equal(41, Saved().coinsGlobal);
		Assert.Equal(100, Saved().xpGlobal);
		Assert.True(SavedLevel(0, 0).levelDone);
		Assert.False(SavedLevel(0, 1).levelLocked);

		Click("MenuButton_InGameLevelCompletedPopup");
		Until(() => Application.loadedLevelName == "Garage_Small", "the garage");
		Assert.Equal(MenuInterfaces.Upgrades2, GameManager.Instance.GetInterfaceToLoad());
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The last level of a world opens the next two worlds; Restart plays the finished level again.
	[Fact]
	public void LastLevelOfTheFirstWorldOpensTheNextWorlds()
	{
		StartLevel(0, 0, 4);
		SendTrigger(Find("Finish"));
		Popup("LevelCompleted_Popup");
		Assert.False(SavedLevel(1, 0).levelLocked);
		Assert.False(SavedLevel(2, 0).levelLocked);

		Click("RestartButton_InGameLevelCompletedPopup");
		Until(() => GameObject.Find("TimeCounter(Clone)") != null, "the level again");
		Assert.Equal("Pack0_World0_Level4", Application.loadedLevelName);
		Assert.Equal(4, Status.GetCurretnLevelProperties().currentLevel);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The last level of the last pack ends with the game-complete story and the game is done; Close
	// returns to the garage on the title screen.
	[Fact]
	public void LastLevelTellsTheEndOfTheStory()
	{
		GarageScene.Register();
		BootToTitle();
		Status.AllPacks[4].worlds.ForEach(w => w.done = true);
		OpenLevel(4, 2, 4);
		SendTrigger(Find("Finish"));
		Popup("StoryTelling_PopupLevel");
		Assert.True(Status.gameDone);
		Until(() => Text("StoryPopupText").Length > 0, "the story typed");
		Frames(8);
		string complete = GameManager.Instance.GetTextmanager().GetText(TextIds.gameCompleteStoryPopup_id.ToString());
		Assert.StartsWith(Text("StoryPopupText").Replace('\n', ' '), complete);
		Assert.Null(GameObject.Find("LevelCompleted_Popup"));

		Click("CloseButton_StoryPopup");
		Until(() => Application.loadedLevelName == "Garage_Small" && MenuController.Instance
			&& MenuController.Instance.GetCurrentInterface() == MenuInterfaces.TitleScreen && GameObject.Find("TitleScreen"), "the title screen");
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The failed popup, the truck held and the HUD gone.
	[Fact]
	public void DeathOpensTheFailedPopup()
	{
		StartLevel();
		SendTrigger(Find("Death"));
		Popup("LevelFailed_Popup");
		Assert.True(LevelController.stopCar);
		Assert.Null(GameObject.Find("InGameInterface(Clone)"));
		Assert.False(SavedLevel(0, 0).levelDone);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The out-of-time popup pauses the game; with 30 coins Continue takes them, and
	// after the countdown 10 more seconds run; with fewer it opens the shop instead.
	[Theory]
	[InlineData(40)]
	[InlineData(20)]
	public void TimeOutContinuesForThirtyCoins(int coins)
	{
		StartLevel(edit: saved => { saved.coinsGlobal = coins; saved.NewPacks[0].worlds[0].levels[0].levelTime = 3; });
		Popup("LevelFailedContinue_Popup");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("00:00", Text("TimeText"));

		Click("ContinuetButton_InGameLevelCompletedPopup");
		if (coins >= 30)
		{
			RunToPlay();
			Assert.Equal(coins - 30, Saved().coinsGlobal);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("00:10", Text("TimeText"));
		}
		else
		{
			Popup("Shop_Popup");
			Assert.Null(GameObject.Find("LevelFailedContinue_Popup"));
			Assert.Equal(coins, Saved().coinsGlobal);
		}
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Time out, then Restart plays the level again, Menu goes to the garage.
	[Theory]
	[InlineData("RestartButton_InGameLevelCompletedPopup", "Pack0_World0_Level0")]
	[InlineData("MenuButton_InGameLevelCompletedPopup", "Garage_Small")]
	public void TimeOutRestartsOrLeaves(string button, string scene)
	{
		StartLevel(edit: saved => saved.NewPacks[0].worlds[0].levels[0].levelTime = 3);
		Popup("LevelFailedContinue_Popup");
		int restarts = LevelController.nrOfRestarts;
		Click(button);
		Until(() => Application.loadedLevelName == scene && Time.timeScale == 1, scene);
		Frames(2);
		Assert.Equal(scene == "Garage_Small" ? restarts : restarts + 1, LevelController.nrOfRestarts);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
