using UnityEngine;
using Xunit;

public class GameOverTests : LevelScene
{
	// GameOver opens the GameOver interface in the empty scene; Restart plays the level again,
	// Main menu goes to the title screen in the garage.
	[Fact]
	public void GameOverRestartsTheLevelOrGoesToTheTitle()
	{
		StartLevel();
		Level.GameOver();
		Until(() => GameObject.Find("GameOver(Clone)") != null, "the GameOver interface");
		Assert.Equal("EmptyScene", Application.loadedLevelName);
		Frames(2);
		Click("RestartButton_GameOver");
		Until(() => Application.loadedLevelName == "Pack0_World0_Level0", "the level again");
		RunToPlay();

		Level.GameOver();
		Until(() => GameObject.Find("GameOver(Clone)") != null, "the GameOver interface");
		Frames(2);
		Click("MainMenuButton_GameOver");
		Until(() => Application.loadedLevelName == "Garage_Small", "the garage");
		Assert.Equal(MenuInterfaces.TitleScreen, GameManager.Instance.GetInterfaceToLoad());
		Assert.Empty(PlayerLoop.exceptions);
	}
}
