using System.Collections.Generic;

/// <summary>
/// The main save record: packs 0 to 2 (GameStatus.AllPacks[0] to [2]) and the player's settings,
/// coins, upgrades, skins and shown-once flags.
/// </summary>
[System.Serializable]
public class SavedProperties
{
	public List<Pack> NewPacks = new List<Pack>();

	/// <summary>
	/// A SuportedLanguages value; -1 until set from the device language.
	/// </summary>
	public int language;
	/// <summary>
	/// The quality level; -1 until set from the GPU check.
	/// </summary>
	public int quality;
	public float fxVolume;
	public float musicVolume;
	public bool showCinematic;

	/// <summary>
	/// Prices by [car][upgrade][colour]: 0 is owned, -1 is free.
	/// </summary>
	public int[][][] carUpgrades;
	/// <summary>
	/// Price of each skin: 0 is owned.
	/// </summary>
	public int[] carSkins;
	public int currentSkin;

	public int coinsGlobal;
	public int xpGlobal;

	/// <summary>
	/// One flag per pack: its story has not been shown yet.
	/// </summary>
	public bool[] showStory;
	public bool showTransformTutorial;
	public bool showAccTutorial;
	public bool showFireTutorial;
	public bool showDrillTutorial;
	public bool showChopperTutorial;
	public bool showSkinsPopup;
	public bool showUpgradesPopup;
	public bool neveShowRate;

	/// <summary>
	/// Counts LevelController.LoadNextGameScene calls; the upgrades (1), skins (5) and rate (5, 25)
	/// offers open at these counts.
	/// </summary>
	public int currentNumber;

	public int propPowerCount;
	public int propMaintainCount;
	public int propTimeCount;
	public bool buyGift;
	public bool fbShareAvailable;
}
