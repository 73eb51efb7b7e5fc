/*
 * Saved state of a pack: its lock, completion and worlds.
 */
using System.Collections.Generic;

[System.Serializable]
public class Pack
{
	public bool locked;
	public bool done;
	public List<World> worlds = new List<World>();
}
