/*
 * Gives a wall a float life chosen from the level name, and once drill damage takes it to zero or
 * below, it starts the wall's destruction and clears Drill's static wall target.
 */
using UnityEngine;

public class DynamicObjectWall : MonoBehaviour {

	private float objectLife = 10.0f;
	
	
	void Start () 
	{
		// Later matches overwrite earlier ones, and a name that matches no pack keeps the default
		// of 10.
		if(Application.loadedLevelName.Contains("Pack0"))
		{
			objectLife = 20.0f;
		}
		if(Application.loadedLevelName.Contains("Pack0_World1") || Application.loadedLevelName.Contains("Pack0_World2"))
		{
			objectLife = 20.0f;
		}
		if(Application.loadedLevelName.Contains("Pack1_World0"))
		{
			objectLife = 45.0f;
		}
		if(Application.loadedLevelName.Contains("Pack1_World1") || Application.loadedLevelName.Contains("Pack1_World2"))
		{
			objectLife = 60.0f;
		}
		if(Application.loadedLevelName.Contains("Pack2_World0"))
		{
			objectLife = 150.0f;
		}
		if(Application.loadedLevelName.Contains("Pack2_World1") || Application.loadedLevelName.Contains("Pack2_World2"))
		{
			objectLife = 180.0f;
		}
		if(Application.loadedLevelName.Contains("Pack3"))
		{
			objectLife = 210.0f;
		}
		if(Application.loadedLevelName.Contains("Pack4"))
		{
			objectLife = 240.0f;
		}
	}

	public void ObjectHit(float damage)
	{
		objectLife = objectLife - damage;
		// Clearing Drill's static fields stops DrillController from hitting this wall again.
		if(objectLife <= 0)
		{
			transform.GetComponent<AnimationTriggerWall>().DestroyWall();
			Drill.wallFound = false;
			Drill.wallForHit = null;
		}
	}
}
