/*
 * Serializable data for one world: two flags and its levels, starting empty.
 */
using System.Collections.Generic;

[System.Serializable]
public class World
{
	public bool locked;
	public bool done;
	public List<Level> levels = new List<Level>();
}
