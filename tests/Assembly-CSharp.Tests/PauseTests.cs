using UnityEngine;
using Xunit;

public class PauseTests : LevelScene
{
	// The HUD's menu button pauses into the pause popup; Resume closes it and the countdown runs
	// again before play goes on; Menu leaves for the level select in the garage at normal speed.
	[Fact]
	public void PauseResumesAfterACountdownOrLeavesForTheLevelSelect()
	{
		StartLevel();
		Click("MenuButton_InGameInterface");
		Popup("InGameMenu_Popup");
		Assert.Equal(0, Time.timeScale);
		float left = Level.GetTimeManager().GetFloatTime();

		Click("ResumeButton_InGameMenuPopup");
		Until(() => GameObject.Find("TimeCounter(Clone)") != null, "the countdown again");
		Assert.Null(GameObject.Find("InGameMenu_Popup"));
		Assert.Equal(left, Level.GetTimeManager().GetFloatTime());
		RunToPlay();
		Assert.Equal(1, Time.timeScale);
		// The HUD enabled again counts a coin once.
		string coins = Text("CoinsText");
		SendTrigger(GameObject.FindGameObjectWithTag("Coins"));
		Frames(1);
		Assert.Equal((int.Parse(coins) + 1).ToString(), Text("CoinsText"));

		Click("MenuButton_InGameInterface");
		Popup("InGameMenu_Popup");
		Click("MenuButton_InGameMenuPopup");
		Until(() => Application.loadedLevelName == "Garage_Small", "the garage");
		Assert.Equal(MenuInterfaces.LevelSelect, GameManager.Instance.GetInterfaceToLoad());
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Restart in the pause popup opens the level again from its countdown.
	[Fact]
	public void RestartOpensTheLevelAgain()
	{
		StartLevel();
		int restarts = LevelController.nrOfRestarts;
		Click("MenuButton_InGameInterface");
		Popup("InGameMenu_Popup");
		Click("RestartButton_InGameMenuPopup");
		Until(() => LevelController.nrOfRestarts == restarts + 1, "the level again");
		RunToPlay();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("100", Text("HealthText"));
		Assert.Empty(PlayerLoop.exceptions);
	}
}
