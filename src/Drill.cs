/*
 * Drives a drill-equipped wheel car. Start runs the base setup, then a coroutine that waits for
 * the game status, reads the drill car's upgrade, picks its top speed and drill damage, and finds
 * the three drill segments for that tier before setting drillInitialized. Each Move call then
 * spins the segments, scales the engine sound with RPM, and damages the wall that OnTriggerStay
 * stored in the static wallFound and wallForHit fields. OnTriggerExit and DynamicObjectWall clear
 * those fields. The Set* overrides switch colliders, wheels and sounds over to the drill body.
 */
using UnityEngine;
using System.Collections;

public class Drill : WheelCar
{
	/// <summary>
	/// SetWheelsParent registers both sounds with the sound manager, and OnDisable destroys their
	/// audio sources.
	/// </summary>
	SpecialSounds drillEngine = new SpecialSounds(SoundNames.Truck_EngineTruck, null);
	SpecialSounds drillEffect = new SpecialSounds(SoundNames.Truck_EngineDrill, null);

	private float damageDrill;
	private float[] damageDrillArray;
	private Transform rayCastDamageDestination1;
	private GameObject firstDrill;
	private GameObject secondDrill;
	private GameObject thirdDrill;
	/// <summary>
	/// This stays false until InitializeDrillCar has found all the drill segments, and Move and the
	/// enable and disable handlers skip drill work until then.
	/// </summary>
	private bool drillInitialized;
	/// <summary>
	/// These are static, so every Drill instance shares them. OnTriggerStay sets them,
	/// OnTriggerExit clears wallFound when the stored wall is left, and DynamicObjectWall.ObjectHit
	/// clears both when the wall breaks.
	/// </summary>
	public static bool wallFound = false;
	public static Transform wallForHit;
	private IntitializeWheels initializeWheels;
	private Transform collidersForCar;
	private ITweenAnimation tween;
	/// <summary>
	/// This static count of dust effects spawned by OnTriggerStay is reset to 0 only in
	/// InitializeDrillCar.
	/// </summary>
	public static int currentParticleDust;
	private int maxParticleDust = 3;

	public override void Start()
	{
		base.Start ();
		StartCoroutine(InitializeDrillCar());
	}

	private IEnumerator InitializeDrillCar()
	{
		gameStatus = GameManager.Instance.GetGameStatus ();

		// The lookup retries once per frame, logging an error each time, until the game manager
		// returns a status.
		while(gameStatus == null)
		{
			Debug.LogError("gameStatus Not Found");
			gameStatus = GameManager.Instance.GetGameStatus ();
			yield return null;
		}

		carUpgrade = gameStatus.GetCarUpgrade ((int)CarType.Drill);
		
		float[] upgradeSpeed = { 50, 55, 60, 65, 70, 75, 80, 85 };
		damageDrillArray = new float[]{ 1, 2, 3, 4, 5, 6, 7, 8 };

		// Tier 1 indexes from currentColor and tier 2 from currentColor plus 4, while tier 0 keeps
		// index 0. For example, tier 2 with currentColor 1 gives index 5, so speed is 75 and
		// damage is 6. Both arrays hold eight entries, so an index of 8 or more throws.
		int upgradeIndex = 0;
		if(carUpgrade.currentUpgrade == 1)
		{
			upgradeIndex = carUpgrade.currentColor;
		}
		if(carUpgrade.currentUpgrade == 2)
		{
			upgradeIndex = carUpgrade.currentColor + 4;
		}
		
		currentParticleDust = 0;
		engine = new WheelCarProperties(250, 100, upgradeSpeed[upgradeIndex]); 
		damageDrill = damageDrillArray[upgradeIndex];
		
		
		
		// Each tier looks up its own segment names, and tier 2 looks them up in descending order,
		// so firstDrill becomes Drill_Segment_009. A failed lookup waits one frame and tries
		// again, so segments that appear later are still found.
		if(carUpgrade.currentUpgrade == 0)
		{
			
			firstDrill =  GameObject.Find("Drill_Segment_01");
			while(firstDrill == null)
			{
				firstDrill =  GameObject.Find("Drill_Segment_01");
				Debug.LogError("firstDrill Not Found");
				yield return null;
			}
			secondDrill =  GameObject.Find("Drill_Segment_02");
			while(secondDrill == null)
			{
				secondDrill =  GameObject.Find("Drill_Segment_02");
				Debug.LogError("secondDrill Not Found");
				yield return null;
			}
			thirdDrill =  GameObject.Find("Drill_Segment_03");
			while(thirdDrill == null)
			{
				thirdDrill =  GameObject.Find("Drill_Segment_03");
				Debug.LogError("thirdDrill Not Found");
				yield return null;
			}
			
		}
		if(carUpgrade.currentUpgrade == 1)
		{
			
			firstDrill =  GameObject.Find("Drill_Segment_004");
			while(firstDrill == null)
			{
				firstDrill =  GameObject.Find("Drill_Segment_004");
				Debug.LogError("firstDrill Not Found");
				yield return null;
			}
			secondDrill =  GameObject.Find("Drill_Segment_005");
			while(secondDrill == null)
			{
				secondDrill =  GameObject.Find("Drill_Segment_005");
				Debug.LogError("secondDrill Not Found");
				yield return null;
			}
			thirdDrill =  GameObject.Find("Drill_Segment_006");
			while(thirdDrill == null)
			{
				thirdDrill =  GameObject.Find("Drill_Segment_006");
				Debug.LogError("thirdDrill Not Found");
				yield return null;
			}
			
		}
		if(carUpgrade.currentUpgrade == 2)
		{
			
			firstDrill =  GameObject.Find("Drill_Segment_009");
			while(firstDrill == null)
			{
				firstDrill =  GameObject.Find("Drill_Segment_009");
				Debug.LogError("firstDrill Not Found");
				yield return null;
			}
			secondDrill =  GameObject.Find("Drill_Segment_008");
			while(secondDrill == null)
			{
				secondDrill =  GameObject.Find("Drill_Segment_008");
				Debug.LogError("secondDrill Not Found");
				yield return null;
			}
			thirdDrill =  GameObject.Find("Drill_Segment_007");
			while(thirdDrill == null)
			{
				thirdDrill =  GameObject.Find("Drill_Segment_007");
				Debug.LogError("thirdDrill Not Found");
				yield return null;
			}
			
		}
		drillInitialized = true;
	}

	private void OnEnable()
	{
		// The four wheels' dust objects are shown or hidden together with this component, but only
		// after initialization. Wheels without a dust system are skipped.
		if(drillInitialized)
		{
			if(wheelFL.dustParticleSystem != null)
			{
				wheelFL.dustParticleSystem.gameObject.SetActive(true);
			}
			if(wheelFR.dustParticleSystem != null)
			{
				wheelFR.dustParticleSystem.gameObject.SetActive(true);
			}
			if(wheelRL.dustParticleSystem != null)
			{
				wheelRL.dustParticleSystem.gameObject.SetActive(true);
			}
			if(wheelRR.dustParticleSystem != null)
			{
				wheelRR.dustParticleSystem.gameObject.SetActive(true);
			}
		}
	}

	private void OnDisable()
	{
		if(drillInitialized)
		{
			if(wheelFL.dustParticleSystem != null)
			{
				wheelFL.dustParticleSystem.gameObject.SetActive(false);
			}
			if(wheelFR.dustParticleSystem != null)
			{
				wheelFR.dustParticleSystem.gameObject.SetActive(false);
			}
			if(wheelRL.dustParticleSystem != null)
			{
				wheelRL.dustParticleSystem.gameObject.SetActive(false);
			}
			if(wheelRR.dustParticleSystem != null)
			{
				wheelRR.dustParticleSystem.gameObject.SetActive(false);
			}
		}
		// The audio sources are destroyed on every disable. After that Unity compares them equal
		// to null, so DrillController stops adjusting the engine sound.
		Destroy(drillEngine.audioSource);
		Destroy(drillEffect.audioSource);
	}

	public override void Move(UserInput _inputReader)
	{
		base.Move (_inputReader);
		if(drillInitialized)
		{
			DrillController();
		}
	}

	private void DrillController()
	{
		// Rotations are degrees per Move call, not per second. The direction alternates between
		// neighbours, and the speed doubles from first to third segment.
		firstDrill.transform.Rotate(-Vector3.up, 5);
		secondDrill.transform.Rotate( Vector3.up, 10);
		thirdDrill.transform.Rotate(-Vector3.up, 20);

		if(drillEngine.audioSource != null)
		{
			float fxVolume = GameManager.Instance.GetSoundManager().GetFxVolume();
			// When fx volume is off, the sound is left as it is. As RPM goes from 0 to maxRPM,
			// volume gains up to 0.1 and pitch runs from 0.8 to 1.2. At half of maxRPM this gives
			// fxVolume + 0.05 and pitch 1.0. Abs makes negative RPM sound the same as positive.
			if(fxVolume > 0)
			{
				drillEngine.audioSource.volume = fxVolume + Mathf.Abs(0.1f/engine.maxRPM * engine.RPM);
				drillEngine.audioSource.pitch  = 0.8f + Mathf.Abs(0.4f/engine.maxRPM * engine.RPM);
			}
		}

		// Damage is applied on every Move call while a wall is stored. With damage 1, a wall of
		// life 20 breaks after 20 calls, and its ObjectHit then clears wallFound.
		if(wallFound)
		{
			wallForHit.GetComponent<DynamicObjectWall>().ObjectHit(damageDrill);
		}
	}

	public override void SetDamagePoint () 
	{
		base.SetDamagePoint ();

		// Under both the damage raycast targets and the body colliders, only children whose name
		// contains Drill stay active. The FindChild results are not null-checked, so both children
		// must exist.
		rayCastDamageDestination1 = transform.FindChild("RayCastDamageDestination");
		for(int i=0; i<rayCastDamageDestination1.childCount; i++)
		{
			if(rayCastDamageDestination1.GetChild(i).name.Contains("Drill"))
			{
				rayCastDamageDestination1.GetChild(i).transform.gameObject.SetActive(true);
			}
			else
			{
				rayCastDamageDestination1.GetChild(i).transform.gameObject.SetActive(false);
			}
		}
		collidersForCar = transform.FindChild("BodyCollider");
		for(int i=0; i<collidersForCar.childCount; i++)
		{
			if(collidersForCar.GetChild(i).name.Contains("Drill"))
			{
				collidersForCar.GetChild(i).transform.gameObject.SetActive(true);
			}
			else
			{
				collidersForCar.GetChild(i).transform.gameObject.SetActive(false);
			}
		}
		carRigidbody.centerOfMass = centerOfMass.localPosition;

	}

	public override void SetWheelsParent()
	{
		base.SetWheelsParent ();

		// Unity keeps world scale when reparenting, so after the four wheels move under
		// wheelsParent their local scale is reset to 1.
		initializeWheels = transform.GetComponent<IntitializeWheels>();
		initializeWheels.wheelsFL.parent = initializeWheels.wheelsParent;
		initializeWheels.wheelsFR.parent = initializeWheels.wheelsParent;
		initializeWheels.wheelsRL.parent = initializeWheels.wheelsParent;
		initializeWheels.wheelsRR.parent = initializeWheels.wheelsParent;

		initializeWheels.wheelsFL.localScale = new Vector3(1,1,1);
		initializeWheels.wheelsFR.localScale = new Vector3(1,1,1);
		initializeWheels.wheelsRL.localScale = new Vector3(1,1,1);
		initializeWheels.wheelsRR.localScale = new Vector3(1,1,1);

		// The upgrade is read again here rather than taken from InitializeDrillCar. At tier 2,
		// every grandchild of wheelsParent whose name contains Heli is hidden.
		gameStatus = GameManager.Instance.GetGameStatus ();
		carUpgrade = gameStatus.GetCarUpgrade ((int)CarType.Drill);
		if(this.carUpgrade.currentUpgrade == 2)
		{
			for(int i=0; i<initializeWheels.wheelsParent.childCount; i++)
			{
				for(int j=0; j<initializeWheels.wheelsParent.GetChild(i).childCount; j++)
				{
					if(initializeWheels.wheelsParent.GetChild(i).GetChild(j).name.Contains("Heli"))
					{
						initializeWheels.wheelsParent.GetChild(i).GetChild(j).gameObject.SetActive(false);
					}
				}
			}
		}

		GameManager.Instance.GetSoundManager().AddSpecialSound(drillEngine,true);
		GameManager.Instance.GetSoundManager().AddSpecialSound(drillEffect,true);
	}

	public override void SetWheelsDrill()
	{
		base.SetWheelsDrill ();

		initializeWheels = transform.GetComponent<IntitializeWheels>();
		tween = GameManager.Instance.GetTweenAnimationManager();
		
		// Front wheel colliders move to their stored GenericCar z plus 0.2 and rear ones to z
		// minus 0.2, which puts the axles 0.4 further apart. Each tween calls back TweenDone on
		// this object.
		tween.MakeTween(	MoveTween.MoveTo,
		                	initializeWheels.wheelsFLCollider.gameObject,
		                	GenericCar.wheelFLPos.x,
		                	GenericCar.wheelFLPos.y,
		                	GenericCar.wheelFLPos.z + 0.2f,
		                	GenericCar.SpeedForTweenRoti,
		                	iTween.EaseType.linear,
		                	true,
		                	"TweenDone",
		                	gameObject,
		                	0,
		                	string.Empty);
		
		tween.MakeTween(	MoveTween.MoveTo,
		                	initializeWheels.wheelsFRCollider.gameObject,
		                	GenericCar.wheelFRPos.x,
		                	GenericCar.wheelFRPos.y,
		                	GenericCar.wheelFRPos.z + 0.2f,
		                	GenericCar.SpeedForTweenRoti,
		                	iTween.EaseType.linear,
		                	true,
		                	"TweenDone",
		                	gameObject,
		                	0,
		                	string.Empty);
		
		tween.MakeTween(	MoveTween.MoveTo,
		                	initializeWheels.wheelsRLCollider.gameObject,
		                	GenericCar.wheelRLPos.x,
		                	GenericCar.wheelRLPos.y,
		                	GenericCar.wheelRLPos.z - 0.2f,
		                	GenericCar.SpeedForTweenRoti,
		                	iTween.EaseType.linear,
		                	true,
		                	"TweenDone",
		                	gameObject,
		                	0,
		                	string.Empty);
		
		tween.MakeTween(	MoveTween.MoveTo,
		                	initializeWheels.wheelsRRCollider.gameObject,
		                	GenericCar.wheelRRPos.x,
		                	GenericCar.wheelRRPos.y,
		                	GenericCar.wheelRRPos.z - 0.2f,
		                	GenericCar.SpeedForTweenRoti,
		                	iTween.EaseType.linear,
		                	true,
		                	"TweenDone",
		                	gameObject,
		                	0,
		                	string.Empty);
		
		
	}

	/// <summary>
	/// This is the empty receiver that the four tweens in SetWheelsDrill name as their completion
	/// callback.
	/// </summary>
	private void TweenDone()
	{
		return;
	}

	void OnTriggerStay(Collider other) 
	{
		if(enabled)
		{
			if(other.tag == "DynamicObjectWall")
			{
				wallFound = true;
				wallForHit = other.transform;
				
				// Dust spawns only while the count is 0 through 3, so at most four effects appear
				// until InitializeDrillCar resets it. Each one is placed at the wall's position.
				if(currentParticleDust <= maxParticleDust)
				{
					currentParticleDust++;
					GameObject dustParticle = Instantiate(Resources.Load("Particles/DrillWallDust")) as GameObject;
					dustParticle.transform.position = other.transform.position;
				}
			}
		}
	}

	void OnTriggerExit(Collider other) 
	{
		if(enabled)
		{
			// wallFound is cleared only when leaving the stored wall, so exiting another trigger
			// does not stop drilling.
			if(wallForHit == other.collider.gameObject.transform)
			{
				wallFound = false;
			}
		}
	}
}
