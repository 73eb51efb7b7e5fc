/*
 * Gives a breakable object hit points chosen from the loaded level's name, and once hits take them
 * to zero or below, it explodes the object and clears the fire truck's static target.
 */
using UnityEngine;

public class DynamicObject : MonoBehaviour {

	[HideInInspector]
	public int objectLife;
	[HideInInspector]
	public int tempObjectLife;

	void Start () 
	{
		// The checks run in order and later matches overwrite earlier ones. For example,
		// Pack0_World1 matches Pack0 (25) and then Pack0_World1 (50), ending at 50. A name that
		// matches none leaves objectLife at 0.
		if(Application.loadedLevelName.Contains("Pack0"))
		{
			objectLife = 25;
		}
		if(Application.loadedLevelName.Contains("Pack0_World1") || Application.loadedLevelName.Contains("Pack0_World2"))
		{
			objectLife = 50;
		}
		if(Application.loadedLevelName.Contains("Pack1_World0"))
		{
			objectLife = 75;
		}
		if(Application.loadedLevelName.Contains("Pack1_World1") || Application.loadedLevelName.Contains("Pack1_World2"))
		{
			objectLife = 100;
		}
		if(Application.loadedLevelName.Contains("Pack2_World0"))
		{
			objectLife = 400;
		}
		if(Application.loadedLevelName.Contains("Pack2_World1") || Application.loadedLevelName.Contains("Pack2_World2"))
		{
			objectLife = 800;
		}
		if(Application.loadedLevelName.Contains("Pack3"))
		{
			objectLife = 1200;
		}
		if(Application.loadedLevelName.Contains("Pack4"))
		{
			objectLife = 1600;
		}
		tempObjectLife = objectLife;
	}

	public void ObjectHit(int damage)
	{
		objectLife = objectLife - damage;
		if(objectLife <= 0)
		{
			GetComponent<Explosion>().expl();
			FireTruck.objectFound = false;
			FireTruck.objectForHit = null;
		}
	}
}
