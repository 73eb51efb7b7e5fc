/*
 * Writes progress through a GameStatus backed by a SaveManager. It then resets the player loop and
 * boots a fresh GameManager from the boot scene to check what it reads back from PlayerPrefs.
 * Dispose sets the language back to EN, because the first test switches the static language to CN.
 */
using UnityEngine;
using Xunit;

// The save in PlayerPrefs, written through GameStatus and read back by GameManager at boot.
public class SaveTests : Host
{
	public override void Dispose()
	{
		TextManager.currentLanguage = SuportedLanguages.EN;
		base.Dispose();
	}

	[Fact]
	public void SavedProgress_IsReadBackAfterARestart()
	{
		GameManager playing = Child<GameManager>(null, "GameManager");
		var save = new SaveManager();
		playing.SetSaveManager(save);
		var status = new GameStatus();
		status.LoadGameStatus(save.Load(), ((ISave<SavedPacks>)save).Load());
		status.UnlockNextLevel();
		status.ReceiveCoins(250);
		status.GetPack(4).locked = false;
		status.savedProperties.language = (int)SuportedLanguages.CN;
		// With the cinematic off, the boot goes straight to the garage; the cleared save in the
		// other test lands on IntroCinematic instead.
		status.savedProperties.showCinematic = false;
		status.SetCarUpgrade(2, 1, 3);

		// Reset drops the first manager, so the new boot sees only what was saved.
		PlayerLoop.Reset();
		GameManager manager = BootScene.Place();
		Assert.True(BootScene.RunToFirstScene(3600));
		GameStatus again = manager.GetGameStatus();

		Assert.Equal(SceneNames.Garage_Small.ToString(), Application.loadedLevelName);
		Assert.True(again.GetLevel(0, 0, 0).levelDone);
		Assert.False(again.GetLevel(0, 0, 1).levelLocked);
		Assert.False(again.GetPack(4).locked);
		Assert.Equal(250, again.GetTotalCoins());
		Assert.Equal(SuportedLanguages.CN, TextManager.currentLanguage);
		// Car 2 is checked for upgrade 1 and color 3, as set above.
		Assert.Equal((1, 3), (again.GetCarUpgrade(2).currentUpgrade, again.GetCarUpgrade(2).currentColor));
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void ClearData_WipesTheSaveAtBoot()
	{
		var earlier = new SaveManager();
		SavedProperties played = earlier.Load();
		played.coinsGlobal = 900;
		played.showCinematic = false;
		earlier.Save(played);

		GameManager manager = BootScene.Place();
		// Set before the boot runs, so the 900 coins saved above are wiped: both the status and a
		// fresh load show 0.
		manager.clearData = true;
		Assert.True(BootScene.RunToFirstScene(3600));

		Assert.Equal(SceneNames.IntroCinematic.ToString(), Application.loadedLevelName);
		Assert.Equal(0, manager.GetGameStatus().GetTotalCoins());
		Assert.Equal(0, new SaveManager().Load().coinsGlobal);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
