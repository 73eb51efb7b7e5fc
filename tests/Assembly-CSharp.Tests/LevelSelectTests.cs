/*
 * Drives the garage level select with simulated input and checks what it shows and saves. Each
 * test boots into the garage at the level select, with a callback that edits the saved properties
 * first. It then moves between packs, worlds and levels with arrows, swipes and taps. It reads the
 * breadcrumb path, panel states, the status and finally the loaded scene name. Every input helper
 * runs the player loop 0.4 s afterward, so the platform's turn has finished before the next
 * assert.
 */
using UnityEngine;
using Xunit;

// The level select on the round platform.
public class LevelSelectTests : GarageMenusTest
{
	/// <summary>
	/// Looked up again on each use, so it always reads the platform in the scene at that moment.
	/// </summary>
	static LevelSelectObjects Panels { get { return GameObject.Find("RoundPlatform").GetComponent<LevelSelectObjects>(); } }

	/// <summary>
	/// The breadcrumb text, e.g. "Desert", then "Desert / World 1", then "Desert / World 1 / Level
	/// 1" as the test goes deeper.
	/// </summary>
	static string Path { get { return TextOf("TruckNameText"); } }

	// A touch on the platform moved by dx pixels, then let go; the platform turns.
	static void Swipe(GameObject panel, float dx)
	{
		// A dx of 0 makes the touch act as a tap on the panel; the tests use this to enter a pack.
		Inputs.TriggerButtonDownEvent(panel);
		Inputs.TriggerScreenTouchEvent(new Vector2(300, 300));
		Inputs.TriggerScreenTouchEvent(new Vector2(300 + dx, 300));
		Inputs.TriggerButtonUpEvent(panel);
		PlayerLoop.Run(0.4f);
	}

	static void Arrow(AllButtons arrow)
	{
		Click(arrow);
		PlayerLoop.Run(0.4f);
	}

	// Boots on the pack platform with the first pack's story already told.
	static void BootOnPacks(System.Action<SavedProperties> change = null)
	{
		// The flag is cleared before the caller's edit, so a test can still turn the story back
		// on.
		BootIntoGarage(MenuInterfaces.LevelSelect, saved => {
			saved.showStory[0] = false;
			if (change != null) change(saved);
		});
		Platform("Platform_Cylinder1");
	}

	[Fact]
	public void PacksWorldsAndALevelLeadToItsScene()
	{
		// Volumes chosen so the ducking can be checked: 0.6 divided by 3 is 0.2.
		BootIntoGarage(MenuInterfaces.LevelSelect, saved => { saved.musicVolume = 0.6f; saved.fxVolume = 0.45f; });
		Platform("Platform_Cylinder1");
		PopupIsOpen(PopupNames.StoryTelling_Popup);
		// The flag is already cleared while the story is open, so it won't show on the next visit.
		Assert.False(Status.savedProperties.showStory[0]);
		PlayerLoop.Run(1f);
		// The story ducks the music to a third of it; Close gives it back.
		Assert.Equal(0.2f, GameManager.Instance.GetSoundManager().GetMusicVolume(), 3);
		Click(AllButtons.CloseButton_StoryPopup);
		PopupClosed(PopupNames.StoryTelling_Popup);
		Assert.Equal(0.6f, GameManager.Instance.GetSoundManager().GetMusicVolume());
		Assert.Equal("Desert", Path);

		Arrow(AllButtons.NextWorldButton_LevelSelect);
		LevelSelectObjects.LevelSelectPack volcano = Panels.levelSelectPacks[1];
		Assert.Equal("Volcano", Path);
		Assert.Equal("Volcano", volcano.packText.GetComponent<TextMesh>().text);
		Assert.Equal("Phase 2", volcano.phaseNameText.GetComponent<TextMesh>().text);
		// A locked pack is drawn at half alpha with its collider off, so it cannot be entered;
		// only its unlock button reacts.
		Assert.Equal(0.5f, volcano.packText.renderer.material.color.a);
		Assert.False(volcano.collider.enabled);
		Assert.True(volcano.unLockButton.activeSelf);
		Tap(volcano.unLockButton);
		PopupIsOpen(PopupNames.UnLockPackage_Popup);
		// Enter requests the purchase of TOOL11, but after Cancel the pack is still locked in the
		// status.
		Click(AllButtons.UnLock_EnterButton);
		Assert.True(Paid("TOOL11"));
		Click(AllButtons.UnLock_CancelButton);
		PopupClosed(PopupNames.UnLockPackage_Popup);
		Assert.True(Status.AllPacks[1].locked);

		// A swipe of +200 pixels on the projection turns back from Volcano to Desert.
		Swipe(GameObject.Find("RoundProjection"), 200);
		Assert.Equal("Desert", Path);
		Swipe(Panels.levelSelectPacks[0].collider.gameObject, 0);
		Platform("Platform_CylinderNo2");
		Assert.Equal("Desert / World 1", Path);
		LevelSelectObjects.LevelSelectWorld world = Panels.levelSelectWorld[0];
		// In the first world, level 0 is selected and level 1 shows its lock with its collider
		// off.
		Assert.True(world.selected[0].activeSelf);
		Assert.True(world.locked[1].activeSelf);
		Assert.False(world.levels[1].collider.enabled);

		Tap(world.levels[0]);
		Platform("Platform_CylinderNo2_PopUp");
		Assert.Equal("Desert / World 1 / Level 1", Path);
		// 02:00 is the level's 120-second clock; the coin count starts at 0.
		Assert.Equal("02:00", TextOf("LevelTimeText"));
		Assert.Equal("0", TextOf("LevelCoinsText"));
		Click("CurrentLevel");
		// The scene name indexes pack, world and level from zero, so Level 1 of World 1 in Desert
		// is 0_0_0.
		Until(() => Application.loadedLevelName == "Pack0_World0_Level0", "the level's scene");
	}

	// A story closed before its text has started leaves the music as it was.
	[Fact]
	public void StoryClosedEarlyLeavesTheMusic()
	{
		BootIntoGarage(MenuInterfaces.LevelSelect, saved => saved.musicVolume = 0.6f);
		Platform("Platform_Cylinder1");
		PopupIsOpen(PopupNames.StoryTelling_Popup);
		PlayerLoop.Run(0.3f);
		Click(AllButtons.CloseButton_StoryPopup);
		PopupClosed(PopupNames.StoryTelling_Popup);
		PlayerLoop.Run(1f);
		Assert.Equal(0.6f, GameManager.Instance.GetSoundManager().GetMusicVolume());
	}

	[Fact]
	public void PacksAndWorldsWrapAround()
	{
		BootOnPacks();
		// Previous from the first pack wraps to the last one, Mountains; Next returns to Desert.
		// Worlds wrap the same way, between World 1 and World 3.
		Arrow(AllButtons.PreviousWorldButton_LevelSelect);
		Assert.Equal("Mountains", Path);
		Arrow(AllButtons.NextWorldButton_LevelSelect);
		Assert.Equal("Desert", Path);
		Swipe(Panels.levelSelectPacks[0].collider.gameObject, 0);
		Platform("Platform_CylinderNo2");
		Arrow(AllButtons.PreviousWorldButton_LevelSelect);
		Assert.Equal("Desert / World 3", Path);
		Arrow(AllButtons.NextWorldButton_LevelSelect);
		Assert.Equal("Desert / World 1", Path);
	}

	[Fact]
	public void PlayLoadsTheSceneOfPackWorldAndLevelFromZero()
	{
		BootOnPacks(saved => {
			Pack pack = saved.NewPacks[1];
			// Pack 1, its world 1 and that world's level 2 are unlocked in the save, so this path
			// can be reached.
			pack.locked = pack.worlds[1].locked = pack.worlds[1].levels[2].levelLocked = false;
		});
		Arrow(AllButtons.NextWorldButton_LevelSelect);
		Swipe(Panels.levelSelectPacks[1].collider.gameObject, 0);
		Platform("Platform_CylinderNo2");
		Arrow(AllButtons.NextWorldButton_LevelSelect);
		Tap(Panels.levelSelectWorld[1].levels[2]);
		Platform("Platform_CylinderNo2_PopUp");
		Click("CurrentLevel");
		Until(() => Application.loadedLevelName == "Pack1_World1_Level2", "the level's scene");
	}

	[Theory]
	[InlineData("Item1", 400, true)]
	[InlineData("Item1", 399, false)]
	[InlineData("Item3", 600, true)]
	[InlineData("Item3", 599, false)]
	public void ItemsCostCoinsElseTheCoinsOfferOpens(string item, int coins, bool bought)
	{
		// Coins equal to the price: Item1 costs 400 and Item3 600, so buying leaves 0 coins. One
		// coin fewer opens the Confirm popup and changes nothing.
		BootOnPacks(saved => saved.coinsGlobal = coins);
		Click(item);
		SavedProperties saved = Saved();
		if (bought)
		{
			Assert.Equal(0, saved.coinsGlobal);
			// Item1 adds to propPowerCount and Item3 to propTimeCount, 5 each.
			Assert.Equal(5, item == "Item1" ? saved.propPowerCount : saved.propTimeCount);
			Assert.Equal("已拥有:5", TextOf(item + "Num"));
			Assert.Null(GameObject.Find(PopupNames.Confirm_Popup.ToString()));
		}
		else
		{
			PopupIsOpen(PopupNames.Confirm_Popup);
			Assert.Equal(coins, Status.GetTotalCoins());
			Assert.Equal(0, Status.savedProperties.propPowerCount + Status.savedProperties.propTimeCount);
		}
	}

	[Theory]
	[InlineData(5, false, true)]
	[InlineData(25, false, true)]
	[InlineData(4, false, false)]
	[InlineData(6, false, false)]
	[InlineData(5, true, false)]
	public void TheRatePopupOpensOnTheFifthAndTwentyFifthReturn(int returns, bool never, bool opens)
	{
		// currentNumber counts returns: the popup opens on 5 and 25 but not on 4 or 6.
		// neveShowRate keeps it shut even on 5.
		BootOnPacks(saved => { saved.currentNumber = returns; saved.neveShowRate = never; });
		// Ten frames give the popup time to load.
		Frames(10);
		Assert.Equal(opens, GameObject.Find(PopupNames.Rate_Popup.ToString()) != null);
	}
}
