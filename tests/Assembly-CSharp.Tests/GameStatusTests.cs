/*
 * Builds a new-game GameStatus from a fresh SaveManager's two records and changes its done and
 * locked flags directly to set up each state. The tests then check UnlockNextLevel,
 * DetermineLastPlayableLevel, GetCarUpgrade and BuyWithCoins. Each test makes its own status
 * through NewGame.
 */
using UnityEngine;
using Xunit;

// The progress rules of GameStatus on the new-game record.
public class GameStatusTests : Host
{
	static GameStatus NewGame()
	{
		var save = new SaveManager();
		var status = new GameStatus();
		// The packs record comes through the explicit ISave<SavedPacks> implementation, so the
		// cast is needed to reach that Load.
		status.LoadGameStatus(save.Load(), ((ISave<SavedPacks>)save).Load());
		return status;
	}

	[Theory]
	[InlineData(0, 0, 0, 0, 0, 1)] // a level's end opens the next level
	[InlineData(0, 0, 4, 0, 1, 0)] // world 0's end opens worlds 1 and 2
	[InlineData(0, 2, 4, 1, 0, 0)] // a pack's end (its other worlds done) opens the next pack
	public void UnlockNextLevel_OpensWhatComesNext(int pack, int world, int level, int nextPack, int nextWorld, int nextLevel)
	{
		GameStatus status = NewGame();
		// Marks every world before the current one as done, so the current world is the pack's
		// last unfinished world. For the third row, worlds 0 and 1 of pack 0 end up done.
		for (int w = 0; w < world; w++) status.GetWorld(pack, w).done = true;
		status.SetCurrentLevel(pack, world, level);

		status.UnlockNextLevel();

		CurrentLevelProperties now = status.GetCurretnLevelProperties();
		Assert.Equal((nextPack, nextWorld, nextLevel), (now.currentPack, now.currentWorld, now.currentLevel));
		Assert.True(status.GetLevel(pack, world, level).levelDone);
		Assert.False(status.GetPack(nextPack).locked || status.GetWorld(nextPack, nextWorld).locked || status.GetLevel(nextPack, nextWorld, nextLevel).levelLocked);
		// World 2 opens only in the row that ends world 0 at level 4. In the third row it is also
		// shown open, because that row starts on world 2.
		Assert.Equal(world == 0 && level == 4, !status.GetWorld(0, 2).locked);
		// Reaching pack 1 must mark pack 0 done and leave showStory[1] false. In the other two
		// rows, where the next pack is still 0, the same expression must be false.
		Assert.Equal(nextPack == 1, status.GetPack(0).done && !status.savedProperties.showStory[1]);
		Assert.False(status.gameDone);
	}

	// World 1 done while world 2 is still to finish: play goes on at world 2's start.
	[Fact]
	public void UnlockNextLevel_AWorldDoneBesideAnUnfinishedOne_MovesToThatWorld()
	{
		GameStatus status = NewGame();
		status.GetWorld(0, 0).done = true;
		status.SetCurrentLevel(0, 1, 4);

		status.UnlockNextLevel();

		CurrentLevelProperties now = status.GetCurretnLevelProperties();
		Assert.Equal((0, 2, 0), (now.currentPack, now.currentWorld, now.currentLevel));
		// The move goes to world 2's first level, (0, 2, 0), which is not done yet.
		Assert.False(status.LevelIsDone(now));
	}

	[Fact]
	public void UnlockNextLevel_PastTheLastPack_EndsTheGame()
	{
		GameStatus status = NewGame();
		// With worlds 0 and 1 of pack 4 done, level (4, 2, 4) is the last one. Finishing it sets
		// gameDone and marks pack 4 done, and the current pack stays 4.
		status.GetWorld(4, 0).done = status.GetWorld(4, 1).done = true;
		status.SetCurrentLevel(4, 2, 4);

		status.UnlockNextLevel();

		Assert.True(status.gameDone);
		Assert.True(status.GetPack(4).done);
		Assert.Equal(4, status.GetCurretnLevelProperties().currentPack);
	}

	[Fact]
	public void DetermineLastPlayableLevel_GivesTheFirstOpenUnfinishedLevel()
	{
		GameStatus status = NewGame();
		CurrentLevelProperties first = status.DetermineLastPlayableLevel();
		Assert.Equal((0, 0, 0), (first.currentPack, first.currentWorld, first.currentLevel));

		// Pack 0 done, pack 1 open with world 0 done, and world 1 open with levels 0 to 2
		// unlocked, of which 0 and 1 are done. The first open, unfinished level is therefore (1,
		// 1, 2).
		status.GetPack(0).done = true;
		status.GetPack(1).locked = false;
		status.GetWorld(1, 0).done = true;
		status.GetWorld(1, 1).locked = false;
		for (int l = 0; l < 3; l++) status.GetLevel(1, 1, l).levelLocked = false;
		status.GetLevel(1, 1, 0).levelDone = status.GetLevel(1, 1, 1).levelDone = true;

		CurrentLevelProperties next = status.DetermineLastPlayableLevel();
		Assert.Equal((1, 1, 2), (next.currentPack, next.currentWorld, next.currentLevel));
	}

	[Fact]
	public void GetCarUpgrade_GivesTheHighestOwnedUpgradeAndColour()
	{
		GameStatus status = NewGame();
		// With 0 at [2][1][3], car 2 reports upgrade 1 and colour 3. The -1 at [1][2][0] does not
		// count, so car 1 stays at upgrade 0, colour 0. currentSkin comes back as set, 2.
		status.savedProperties.carUpgrades[2][1][3] = 0;
		status.savedProperties.carUpgrades[1][2][0] = -1;
		status.savedProperties.currentSkin = 2;

		CarUpgrade bought = status.GetCarUpgrade(2);
		CarUpgrade free = status.GetCarUpgrade(1);

		Assert.Equal((1, 3, 2), (bought.currentUpgrade, bought.currentColor, bought.currentSkin));
		Assert.Equal((0, 0), (free.currentUpgrade, free.currentColor));
	}

	/// <summary>
	/// 500 coins less 300 leaves 200 with no complaint. 100 less 300 still takes the price, leaving
	/// -200, and logs the error line.
	/// </summary>
	[Theory]
	[InlineData(500, 300, 200, false)]
	[InlineData(100, 300, -200, true)]
	public void BuyWithCoins_TakesThePriceAndComplainsWhenShort(int coins, int price, int left, bool complains)
	{
		GameStatus status = NewGame();
		status.ReceiveCoins(coins);

		status.BuyWithCoins(price);

		Assert.Equal(left, status.GetTotalCoins());
		Assert.Equal(complains, Debug.lines.Exists(l => l.StartsWith("Error: You should check for available coins")));
	}
}
