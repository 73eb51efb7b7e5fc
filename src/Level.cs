using System.Collections.Generic;

/// <summary>
/// Saved state of one level. pozX, pozY and pozZ hold the positions of the coins not yet
/// collected, one entry per coin in each list; empty lists mean the level has not kept any.
/// </summary>
[System.Serializable]
public class Level
{
	public bool levelLocked;
	public bool levelDone;
	public bool firstPlay;
	public int nrOfReplays;
	public float levelTime;
	public int totalCoins;
	public int remainingCoins;
	public List<float> pozX = new List<float>();
	public List<float> pozY = new List<float>();
	public List<float> pozZ = new List<float>();
}
