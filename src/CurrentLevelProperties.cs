/*
 * Cursor of pack, world and level indices, kept and moved by GameStatus.
 */
using UnityEngine;

public class CurrentLevelProperties
{
	public int currentWorld;
	public int currentPack;
	public int currentLevel;
	public CurrentLevelProperties()
	{
	}
}
