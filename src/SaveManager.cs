using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Keeps the two save records in PlayerPrefs, each as JSON under its own key. Load gives the stored
/// record, or the new-game record when none is stored, and raises onLoadingDone.
/// </summary>
public class SaveManager : ISave<SavedProperties>, ISave<SavedPacks>
{
	const string propertiesKey = "SavedProperties";
	const string packsKey = "SavedPacks";
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public event LoadingDone onLoadingDone;

	public void TriggerLoadingDoneEvent(LoadMessages errorMessage)
	{
		if (onLoadingDone != null) onLoadingDone(errorMessage);
	}

	public void Save(SavedProperties dataToSave) { Write(propertiesKey, dataToSave); }

	public void Save(SavedPacks dataToSave) { Write(packsKey, dataToSave); }

	public SavedProperties Load() { return Read(propertiesKey, NewProperties); }

	SavedPacks ISave<SavedPacks>.Load() { return Read(packsKey, () => new SavedPacks { NewPacks = NewPacks(3, 2) }); }

	static void Write<T>(string key, T record)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(record, options));
		PlayerPrefs.Save();
	}

	T Read<T>(string key, System.Func<T> newGame)
	{
		T record = PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key), options) : newGame();
		TriggerLoadingDoneEvent(LoadMessages.SUCCESS);
		return record;
	}

	/// <summary>
	/// Packs first..first+count-1 of the new game: 3 worlds of 5 levels each, 120 s a level; only
	/// pack 0's first world and first level are open.
	/// </summary>
	static List<Pack> NewPacks(int first, int count)
	{
		List<Pack> packs = new List<Pack>();
		for (int p = first; p < first + count; p++) {
			Pack pack = new Pack { locked = p > 0 };
			for (int w = 0; w < 3; w++) {
				World world = new World { locked = p + w > 0 };
				for (int l = 0; l < 5; l++)
					world.levels.Add(new Level { levelLocked = p + w + l > 0, levelTime = 120 });
				pack.worlds.Add(world);
			}
			packs.Add(pack);
		}
		return packs;
	}

	/// <summary>
	/// The new-game settings and packs 0 to 2. Upgrade 0 is the base each car owns, with its one
	/// colour; upgrade prices by [car][upgrade][colour] are 100 x (upgrade x 4 + colour). Skin 0 is owned.
	/// </summary>
	static SavedProperties NewProperties()
	{
		SavedProperties saved = new SavedProperties {
			NewPacks = NewPacks(0, 3), language = -1, quality = -1, fxVolume = 1, musicVolume = 1, showCinematic = true,
			carUpgrades = new int[4][][], carSkins = new int[] { 0, 500, 1000, 2000 },
			showStory = new bool[] { true, true, true, true, true },
			showTransformTutorial = true, showAccTutorial = true, showFireTutorial = true, showDrillTutorial = true,
			showChopperTutorial = true, showSkinsPopup = true, showUpgradesPopup = true
		};
		for (int car = 0; car < 4; car++) {
			saved.carUpgrades[car] = new int[3][];
			for (int upgrade = 0; upgrade < 3; upgrade++) {
				saved.carUpgrades[car][upgrade] = new int[upgrade == 0 ? 1 : 4];
				for (int colour = 0; colour < saved.carUpgrades[car][upgrade].Length; colour++)
					saved.carUpgrades[car][upgrade][colour] = 100 * (upgrade * 4 + colour);
			}
		}
		return saved;
	}
}
