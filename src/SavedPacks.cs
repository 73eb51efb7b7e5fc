using System.Collections.Generic;

/// <summary>
/// The second save record: packs 3 and 4 (GameStatus.AllPacks[3] and [4]).
/// </summary>
[System.Serializable]
public class SavedPacks
{
	public List<Pack> NewPacks = new List<Pack>();
}
