/*
 * Holds the player's progress in memory together with the rules for changing it. LoadGameStatus
 * joins the pack lists of the two saved objects into AllPacks. The methods below read and change
 * packs, worlds, levels, coins, XP, car upgrades and skins, and SaveGameStatus copies the packs
 * back and writes both objects through the GameManager's save manager. currentLevelProperties is
 * the shared cursor: DetermineLastPlayableLevel and SetCurrentLevel place it, UnlockNextLevel
 * moves it, and the parameterless level methods read it. Some methods save at once; the others
 * change memory only until SaveGameStatus runs.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameStatus
{
	/// <summary>
	/// Static fields are shared by all GameStatus instances, including the fresh one made on each
	/// load, so their values survive a reload.
	/// </summary>
	public static bool introIsPlaying=true;
	public bool gameDone = false;
	public static string currentLevel;
	public CurrentLevelProperties currentLevelProperties = new CurrentLevelProperties();
	public SavedProperties savedProperties;
	public SavedPacks savedPacks;
	public List<Pack> AllPacks = new List<Pack>();
	/// <summary>
	/// Both start true, and UnlockNextLevel sets them true again when a pack is finished; nothing
	/// in this class lowers them.
	/// </summary>
	public bool showPack = true;
	public bool showStory = true;

	public GameStatus()
	{
	}

	/// <summary>
	/// AllPacks gets the properties' packs first and then the pack save's, so indices run across
	/// both lists. Entries are appended, not replaced, so calling this twice on one instance lists
	/// each pack twice.
	/// </summary>
	public void LoadGameStatus(SavedProperties savedItems, SavedPacks savedPackItems)
	{
		savedProperties = savedItems;
		savedPacks = savedPackItems;
		for (int i = 0; i < savedProperties.NewPacks.Count; i++) {
			AllPacks.Add(savedProperties.NewPacks[i]);
		}
		for (int i = 0; i < savedPacks.NewPacks.Count; i++) {
			AllPacks.Add(savedPacks.NewPacks[i]);
		}
	}

	/// <summary>
	/// Packs are written back by fixed position: indices 0 to 2 go to savedProperties and 3 and 4
	/// to savedPacks. AllPacks therefore needs at least five entries, and the saved lists at least
	/// three and two. Both objects are then saved.
	/// </summary>
	public void SaveGameStatus()
	{

		savedProperties.NewPacks[0] = AllPacks[0];
		savedProperties.NewPacks[1] = AllPacks[1];
		savedProperties.NewPacks[2] = AllPacks[2];
		savedPacks.NewPacks[0] = AllPacks[3];
		savedPacks.NewPacks[1] = AllPacks[4];
		
	
		GameManager.Instance.GetSaveManager().Save(savedProperties);
		GameManager.Instance.GetSaveManager().Save(savedPacks);
	}


	/// <summary>
	/// Picks the first pack that is unlocked and not done, then the first such world in it, then
	/// the first such level. A search that finds nothing leaves that index at its previous value.
	/// Example: pack 0 done, and pack 1 open with world 0 done and world 1 open at level 2, gives
	/// pack 1, world 1, level 2.
	/// </summary>
	public CurrentLevelProperties DetermineLastPlayableLevel()
	{

		for (int i = 0; i < AllPacks.Count; i++) {

			if (!AllPacks[i].locked && !AllPacks[i].done)
			{
				currentLevelProperties.currentPack = i;
				break;
			}
		}

		for (int i = 0; i < AllPacks[currentLevelProperties.currentPack].worlds.Count; i++) {

			if (!AllPacks[currentLevelProperties.currentPack].worlds[i].locked && !AllPacks[currentLevelProperties.currentPack].worlds[i].done)
			{
				currentLevelProperties.currentWorld = i;
				break;
			}
		}
		for (int i = 0; i < AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels.Count; i++) {

			if (!AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[i].levelLocked && !AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[i].levelDone)
			{
				currentLevelProperties.currentLevel = i;
				break;
			}
		}

		return currentLevelProperties;
	}

	public void SetCurrentLevel(int _currentPack, int _currentWorld, int _currentLevel)
	{
		currentLevelProperties.currentWorld = _currentWorld;
		currentLevelProperties.currentPack = _currentPack;
		currentLevelProperties.currentLevel = _currentLevel;
	}
	
	/// <summary>
	/// Recreates the cursor at pack 0, world 0, level 0 if it was cleared, so callers always get an
	/// object.
	/// </summary>
	public CurrentLevelProperties GetCurretnLevelProperties()
	{
		if (currentLevelProperties== null) {
			currentLevelProperties = new CurrentLevelProperties();
			currentLevelProperties.currentLevel = 0;
			currentLevelProperties.currentWorld = 0;
			currentLevelProperties.currentPack = 0;
			Debug.Log("aaaaa"+currentLevelProperties);
		}
		return currentLevelProperties;
	}



	/// <summary>
	/// carUpgrades[car] is a table of upgrade rows by color, and each entry is a price, with 0
	/// meaning owned (SetCarUpgrade writes 0). The scan runs backwards from the last row and last
	/// color and stops at the first 0, which is the highest owned upgrade and color. Example: rows
	/// {0,0},{0,150},{300,300} give upgrade 1, color 0. With no 0 anywhere the result is 0 and 0.
	/// </summary>
	public CarUpgrade GetCarUpgrade(int car)
	{
		CarUpgrade carUpgrade = new CarUpgrade();

		int currentUpgrade = 0;
		int currentColor = 0;

		bool found = false;
		for (int i=savedProperties.carUpgrades[car].Length-1; i >= 0; i--) {
			for (int j=savedProperties.carUpgrades[car][i].Length-1; j >= 0; j--) {
				if (savedProperties.carUpgrades[car][i][j] == 0) {
					currentUpgrade = i;
					currentColor = j;
					found = true;
					break;
				}
			}
			if (found == true) {
				break;
			}
		}
		carUpgrade.currentUpgrade = currentUpgrade;
		carUpgrade.currentColor = currentColor;
		carUpgrade.currentSkin = savedProperties.currentSkin;
		return carUpgrade;
	}

	/// <summary>
	/// Writing 0 into the entry records the purchase, and the whole status is saved at once.
	/// </summary>
	public void SetCarUpgrade(int currentCar, int currentUpgrade, int currentColor)
	{
		Debug.Log("Set Car Upgrade");
		savedProperties.carUpgrades[currentCar][currentUpgrade][currentColor] = 0;
		SaveGameStatus();
	}

	public int[] GetAvailableSkins()
	{
		return savedProperties.carSkins;
	}

	/// <summary>
	/// Only the entry at index skin is zeroed, marking it owned; an index outside carSkins changes
	/// no entry but is still stored as current. Nothing is saved here.
	/// </summary>
	public void SetCurrentSkin(int skin)
	{
		savedProperties.currentSkin = skin;

		for (int i = 0; i < savedProperties.carSkins.Length; i++) {
			if (i == skin) {
				savedProperties.carSkins[i] = 0;
			}
		}
	}


	public int GetCurrentSkin()
	{
		return savedProperties.currentSkin;
	}



	public Pack GetPack(int currentPack)
	{
		return AllPacks[currentPack];
	}

	public World GetWorld(int currentPack, int currentWorld)
	{
		return AllPacks[currentPack].worlds[currentWorld];
	}

	public Level GetLevel(int currentPack , int currentWorld, int currentLevel)
	{
		return AllPacks[currentPack].worlds[currentWorld].levels[currentLevel];
	}


	public bool IsFirstPlay(CurrentLevelProperties currentLevelProperties)
	{
		return AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].firstPlay;
	}
	
	public void SetFirstPlay(CurrentLevelProperties currentLevelProperties)
	{
		AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].firstPlay=true;
	}

	public bool LevelIsDone(CurrentLevelProperties currentLevelProperties)
	{
		return AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelDone;
	}

	public void IncreaseReplays(CurrentLevelProperties currentLevelProperties)
	{
		AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].nrOfReplays++;
	}

	/// <summary>
	/// Unlike IncreaseReplays, this reads through the stored cursor rather than a parameter.
	/// </summary>
	public int GetNumberOfReplays()
	{
		return AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].nrOfReplays;
	}



	/// <summary>
	/// Falls back to the very first level when the cursor is null.
	/// </summary>
	public Level GetLevel()
	{
		if (currentLevelProperties == null) {
			return AllPacks[0].worlds[0].levels[0];
		}
		else {
			return AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel];
		}
	}
	
	
	public int GetTotalCoins()
	{
		return savedProperties.coinsGlobal;
	}
	
	/// <summary>
	/// The balance is lowered even when it drops below zero; the error log is the only reaction, so
	/// callers check GetTotalCoins first.
	/// </summary>
	public void BuyWithCoins(int nrOfCoins)
	{
		Debug.Log("BuyWithCoins"+nrOfCoins);
		savedProperties.coinsGlobal-=nrOfCoins;
		if(savedProperties.coinsGlobal<0)
		{
			Debug.LogError("You should check for available coins before u buy something");
		}  
	}
	public void ReceiveCoins(int nrOfCoins)
	{
		Debug.Log("ReceiveCoins");
		savedProperties.coinsGlobal+=nrOfCoins;
	}
	


	public int GetTotalXP()
	{
		return savedProperties.xpGlobal;
	}

	public void AddTotalXP(int totalXp)
	{
		savedProperties.xpGlobal+=totalXp;
	}
	
	public void AddTotalCoins(int totalCoins)
	{
		savedProperties.coinsGlobal+=totalCoins;
	}
	/// <summary>
	/// Returns the stored price; 0 means the upgrade is already owned.
	/// </summary>
	public int getUpgradePrice(int currentCar , int currentUpgrade, int currentColor)
	{
		return savedProperties.carUpgrades[currentCar][currentUpgrade][currentColor];
	}

	public int GetSkinPrice(int currentSkin)
	{
		return savedProperties.carSkins[currentSkin];
	}

	public string GetSkinName(int currentSkin)
	{
		return GameManager.Instance.GetTextmanager().GetText(TextIds.skinName_id.ToString());
	}
	/// <summary>
	/// Key example: car 1, upgrade 2 reads "truckUpgrade12_id". For color 0 only that name is
	/// returned; otherwise the level text and color+1 are appended, so color 2 appears as 3.
	/// </summary>
	public string GetUpgradeText(int currentCar , int currentUpgrade, int currentColor)
	{
		if (currentColor != 0) {
			return GameManager.Instance.GetTextmanager().GetText("truckUpgrade" + currentCar + currentUpgrade + "_id")+ " " + GameManager.Instance.GetTextmanager().GetText(TextIds.level1_id.ToString()) + " " + (currentColor+1);
		} else {
			return GameManager.Instance.GetTextmanager().GetText("truckUpgrade" + currentCar + currentUpgrade + "_id");
		}
	}

	/// <summary>
	/// Builds points by index from the three coordinate lists; pozX sets the count, so pozY and
	/// pozZ must be at least as long.
	/// </summary>
	public List<Vector3> GetCoinsPosition(CurrentLevelProperties level)
	{

		List<Vector3> pos= new List<Vector3>();
		for (int i =0; i < AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozX.Count; i++) {
			pos.Add(new Vector3(AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozX[i],AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozY[i],AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozZ[i]));
		}
		return pos;
	}
	
	public void SetTotalCoins(CurrentLevelProperties level, int totalCoins)
	{
		AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].totalCoins = totalCoins;
	}
	
	/// <summary>
	/// remainingCoins becomes the number of x positions. The lists are stored as references, not
	/// copied, and the status is saved right away.
	/// </summary>
	public void SetRemainingCoinsPosition(CurrentLevelProperties level, List<float> _pozX, List<float> _pozY, List<float> _pozZ)
	{
		
		AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].remainingCoins = _pozX.Count;
		AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozX = _pozX;
		AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozY = _pozY;
		AllPacks[level.currentPack].worlds[level.currentWorld].levels[level.currentLevel].pozZ = _pozZ;
		
		SaveGameStatus ();
	}
	
	/// <summary>
	/// Marks the level under the cursor done, then moves the cursor to what comes next and unlocks
	/// it. Inside a world, the next level opens. Finishing world 0 opens worlds 1 and 2 and their
	/// first levels and moves to world 1, so a pack needs at least three worlds. Finishing any
	/// other world marks it done and moves to an unfinished world, or, if none remain, to the next
	/// pack. Nothing is saved here.
	/// </summary>
	public void UnlockNextLevel(){

		Debug.Log("Unlock BEFORE pack "+currentLevelProperties.currentPack+" world "+currentLevelProperties.currentWorld+" level "+currentLevelProperties.currentLevel);
		AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelDone=true;
		currentLevelProperties.currentLevel++;


		if (currentLevelProperties.currentLevel < AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels.Count) {
			Debug.Log ("unlock Level " + currentLevelProperties.currentPack + " world " + currentLevelProperties.currentWorld + " level " + currentLevelProperties.currentLevel);
			AllPacks [currentLevelProperties.currentPack].worlds [currentLevelProperties.currentWorld].levels [currentLevelProperties.currentLevel].levelLocked = false;
		} else {
			Debug.Log ("world is done"); 

			if (currentLevelProperties.currentWorld == 0) {
				Debug.Log ("world 0 is done -> unlock 2 & 3");
				currentLevelProperties.currentLevel = 0;
				AllPacks [currentLevelProperties.currentPack].worlds [currentLevelProperties.currentWorld].done = true;
				AllPacks [currentLevelProperties.currentPack].worlds [1].locked = false;
				AllPacks [currentLevelProperties.currentPack].worlds [2].locked = false;
				AllPacks [currentLevelProperties.currentPack].worlds [1].levels [currentLevelProperties.currentLevel].levelLocked = false;
				AllPacks [currentLevelProperties.currentPack].worlds [2].levels [currentLevelProperties.currentLevel].levelLocked = false;
				currentLevelProperties.currentWorld++;
			} else {
				Debug.Log ("world != 0  pack " + currentLevelProperties.currentPack + " world " + currentLevelProperties.currentWorld + " level " + currentLevelProperties.currentLevel);
				AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].done=true;
				//verify if all worlds are done 
				bool packIsDone = true;
				// The loop does not stop early, so when several worlds are unfinished the cursor
				// ends on the last of them. Example: worlds 0 and 1 done and worlds 2 and 3 open
				// gives world 3.
				for (int i = 0; i < AllPacks[currentLevelProperties.currentPack].worlds.Count; i++) {
					if (AllPacks[currentLevelProperties.currentPack].worlds[i].done == false) {
						Debug.Log ("world " + i);
						packIsDone = false;
						// Play goes on at the start of a world still to finish.
						currentLevelProperties.currentWorld = i;
						currentLevelProperties.currentLevel = 0;
					}
				}
				if (packIsDone == true) {
					Debug.Log ("Pack done");
					showPack = true;
					//we changed the pack -> reset world and level
					currentLevelProperties.currentLevel = 0;
					currentLevelProperties.currentWorld = 0;
					//First level of next pack is not locked
					AllPacks[currentLevelProperties.currentPack].done=true;

					// On the last pack the cursor stays on it at world 0, level 0, and gameDone is
					// raised instead.
					if (currentLevelProperties.currentPack < AllPacks.Count - 1) {
						currentLevelProperties.currentPack++; 
						// The saved per-pack story flag is used once: it is cleared in the save
						// and passed on through showStory.
						if (savedProperties.showStory [currentLevelProperties.currentPack] == true) {
							savedProperties.showStory[currentLevelProperties.currentPack] = false;
							showStory = true;
						}

						AllPacks[currentLevelProperties.currentPack].locked=false;
						AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].locked = false;
						AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelLocked = false;

					} else {
						
						Debug.Log ("game done");
						gameDone = true;
						
					}
				}
			}		
		}
		Debug.Log("unlock AFTERpack "+currentLevelProperties.currentPack+" world "+currentLevelProperties.currentWorld+" level "+currentLevelProperties.currentLevel);
	}

	/// <summary>
	/// Marks every pack, world and level done and unlocked, turns off the tutorial flags and the
	/// first story, and then saves.
	/// </summary>
	public void UnLockAll()
	{
		for (int i = 0; i < AllPacks.Count; i++) {
			var pack = AllPacks[i];
			pack.done = true;
			pack.locked = false;
			for (int j = 0; j < pack.worlds.Count; j++) {
				var world = pack.worlds[j];
				world.done = true;
				world.locked = false;
				for (int k = 0; k < world.levels.Count; k++) {
					var level = world.levels[k];
					level.levelDone = true;
					level.levelLocked = false;
				}
			}
		}
		savedProperties.showChopperTutorial = false;
		savedProperties.showAccTutorial = false ;
		savedProperties.showDrillTutorial = false;
		savedProperties.showFireTutorial = false;
		savedProperties.showStory [0] = false;
		GameManager.Instance.GetGameStatus ().SaveGameStatus ();
	}

	/// <summary>
	/// Marks one pack and all its worlds done and unlocked; its levels are unlocked but keep
	/// levelDone false. Tutorials and the first story are turned off and the status is saved.
	/// </summary>
	public void UnLockCurrentPackage(int package)
	{
		AllPacks[package].done = true;
		AllPacks[package].locked = false;
		for (int j = 0; j < AllPacks[package].worlds.Count; j++) {
			AllPacks[package].worlds[j].done = true;
			AllPacks[package].worlds[j].locked = false;
			for (int k = 0; k < AllPacks[package].worlds[j].levels.Count; k++) {
				var level = AllPacks[package].worlds[j].levels[k];
				level.levelDone = false;
				level.levelLocked = false;
			}
		}
		savedProperties.showChopperTutorial = false;
		savedProperties.showAccTutorial = false ;
		savedProperties.showDrillTutorial = false;
		savedProperties.showFireTutorial = false;
		savedProperties.showStory [0] = false;
		GameManager.Instance.GetGameStatus ().SaveGameStatus ();
	}



	/// <summary>
	/// True when the given pack is marked done.
	/// </summary>
	public bool isAllUnLock(int current)
	{
		var pack = AllPacks [current];

		return pack.done;
	}
	
	public void AllLevelUpgrade(int currentCar)
	{
		for (int j=savedProperties.carUpgrades[currentCar].Length-1; j >= 0; j--) {
			for (int k=savedProperties.carUpgrades[currentCar][j].Length-1; k >= 0; k--) {
				savedProperties.carUpgrades[currentCar][j][k] = 0;
			}
		}
		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}



	/// <summary>
	/// True only when every entry for the car is 0, meaning all its upgrades are owned; an empty
	/// table gives true. The break leaves only the inner loop, but once all is false it stays
	/// false.
	/// </summary>
	public bool isMaxByCurrentCar(int currentCar)
	{
		bool all = true;

		for (int j=savedProperties.carUpgrades[currentCar].Length-1; j >= 0; j--) {
			for (int k=savedProperties.carUpgrades[currentCar][j].Length-1; k >= 0; k--) {
				if (savedProperties.carUpgrades[currentCar][j][k] != 0) {
					all = false;
					break;
				}
			}
		}

		return all;
	}

	/// <summary>
	/// Sets every skin price to 0, which owns them all, and saves.
	/// </summary>
	public void AllLevelSkins()
	{
		for (int i = 0; i < savedProperties.carSkins.Length; i++) {
			savedProperties.carSkins[i] = 0;
		}
		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}

	/// <summary>
	/// True when every skin price is 0; an empty array gives true.
	/// </summary>
	public bool isAllSkinsUnLock()
	{
		bool ok = true;
		for (int i = 0; i < savedProperties.carSkins.Length; i++) {
			if (savedProperties.carSkins[i] != 0) {
				ok = false;
				break;
			}
		}
		return ok;


	}
}
