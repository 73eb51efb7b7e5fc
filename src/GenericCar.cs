/*
 * Base class for the player car. Each frame Move takes the latest input and, while the car is
 * alive, casts lines from a damage origin to probe points and takes damage where terrain blocks a
 * line. Trigger contacts handle pickups, the finish, fall zones and transform zones, and results
 * go out through instance events and static events. Car life and the dead flag live in
 * LevelController's static fields, so any script reading them sees the same values. Start begins a
 * coroutine that looks up the damage-ray children that CheckCollisions needs.
 * InitializePositionForColectables must run before pickups, or their fly-to targets stay at
 * Vector3.zero.
 */
using UnityEngine;
using System.Collections;


public abstract class GenericCar : MonoBehaviour, ICar
{
	//input
	internal UserInput inputReader; //this reads user input. We recieve input from CarController

	/// <summary>
	/// These events are raised for this car instance. The static events below are shared by every
	/// car, so their subscribers need no car reference.
	/// </summary>
	public event CarIsDead onCarIsDead;
	public event FinishReached onFinishReached;
	public event ObjectColected onObjectColected;

	public static event LifeChanged onLifeChanged;
	public static event NextTransform onNextTransform;
	public static event NextTutorial onNextTutorial;

	public virtual void Move(UserInput input) //we move the car using input. Recieved from CarController
	{
		// Once the car is dead, input is ignored and no damage lines are cast, so collisions can
		// no longer call ApplyDamage.
		if (!LevelController.carDead)
		{
			inputReader = input;
			CheckCollisions();
		}
	}
	
	/// <summary>
	/// Each Trigger method checks for null first, because invoking a C# event that has no
	/// subscribers throws a NullReferenceException.
	/// </summary>
	public void TriggerNextTransformEvent(TransformMode transformMode)
	{
		if (onNextTransform != null)
		{
			onNextTransform(transformMode);
		}
	}

	public void TriggerNextTutoriaEvent()
	{
		if (onNextTutorial != null)
		{
			onNextTutorial();
		}
	}
	
	public void TriggerCarIsDeadEvent()
	{
		if (onCarIsDead != null)
		{
			onCarIsDead(); 
		}
	}

	public void TriggerFinishReachedEvent()
	{
		Debug.Log("TRIGGER ON FINISHED REACHED");
		if (onFinishReached != null)
		{
			onFinishReached(); //publishing event
		}
	}

	public void TriggerObjectColectedEvent(Colectables colectedObject)
	{
		if (onObjectColected != null)
		{
			onObjectColected(colectedObject); //publishing event
		}
	}

	public void TriggerLifeChangedEvent(float currentLife, bool up)
	{
		if (onLifeChanged != null)
		{
			onLifeChanged(currentLife, up); //publishing event
		}
	}

	public virtual void Start()
	{
		StartCoroutine(InitializeGenericCar());
	}

	#region initializeGenericCar
	/// <summary>
	/// Each missing child is polled once per frame through yield return null, with an error logged
	/// every frame until it appears. The origin is found first and then the destination, and
	/// timeDamage is zeroed only after both exist.
	/// </summary>
	IEnumerator InitializeGenericCar() //some things we need to wait for car to be initialized - see carprefabautoset script
	{
		rayCastDamageOrigin = transform.FindChild("RayCastDamageOrigin"); //ray cast damage origin/destination
		while (rayCastDamageOrigin == null)
		{
			rayCastDamageOrigin = transform.FindChild("RayCastDamageOrigin");
			Debug.LogError("RayCastDamageOrigin Not Found");
			yield return null;
		}

		rayCastDamageDestination = transform.FindChild("RayCastDamageDestination");
		while (rayCastDamageDestination == null)
		{
			rayCastDamageDestination = transform.FindChild("RayCastDamageDestination");
			Debug.LogError("RayCastDamageDestination Not Found");
			yield return null;
		}

		timeDamage = 0;
	}
	#endregion

	/// <summary>
	/// GameObject.Find returns null for an absent name, so each of the four HUD objects must be in
	/// the scene when this is called. The stored world positions become the targets that collected
	/// items animate toward.
	/// </summary>
	public void InitializePositionForColectables()
	{
		lifeTextPos = GameObject.Find("HealthText").transform.position;
		coinsTextPos = GameObject.Find("CoinsText").transform.position;
		timeTextPos = GameObject.Find("TimeText").transform.position;
		XPTextPos = GameObject.Find("XPText").transform.position;
	}

	private void CheckCollisions() //taken from CarAIControl-modified
	{
		RaycastHit hit;

		// Every child of the destination transform is one probe point. Children that are inactive
		// in the hierarchy are skipped, so switching probe objects on or off changes which lines
		// are tested.
		for (int i = 0; i < rayCastDamageDestination.childCount; i++)
		{
			if (rayCastDamageDestination.GetChild(i).gameObject.activeInHierarchy)
			{
				// The mask ORs the bits of two named layers, so a line counts as blocked only by
				// colliders on those layers.
				if (Physics.Linecast(rayCastDamageOrigin.position, rayCastDamageDestination.GetChild(i).position, out hit, (1 << LayerMask.NameToLayer("T4MObj")) | (1 << LayerMask.NameToLayer("FarView"))))
				{
					timeDamage += Time.deltaTime;
					// The damage rate is 15 life per second for each blocked line. For example,
					// with two blocked lines in a 0.02 s frame, the car loses 2 × 0.3 = 0.6 life.
					ApplyDamage(15 * Time.deltaTime);
					Debug.DrawLine(rayCastDamageOrigin.position, rayCastDamageDestination.GetChild(i).position, Color.red);
					WheelCar.flip = false;
				}
				else
				{
						timeDamage = 0;
					Debug.DrawLine(rayCastDamageOrigin.position, rayCastDamageDestination.GetChild(i).position, Color.green);
				}

			}
		}


	}

	/// <summary>
	/// A negative damage value heals, and the result is capped at 100 only on the upper side. For
	/// example, life 95 with damage -10 gives 105, which is clamped to 100, and no event fires
	/// because damage is not positive. Life 5 with damage 6 gives -1, so the car dies once. The
	/// carDead check stops a second death event or a second DestroyCar.
	/// </summary>
	public void ApplyDamage(float damage)
	{
		LevelController.carLife -= damage;

		if (LevelController.carLife >= 100) 
		{
			LevelController.carLife = 100;
		}

		if (damage > 0)
		{
			TriggerLifeChangedEvent(LevelController.carLife, false);
		}

		if (LevelController.carLife <= 0 && !LevelController.carDead)
		{
			LevelController.carDead = true;
			TriggerCarIsDeadEvent();
			DestroyCar();
		}
	}

	/// <summary>
	/// The wheel-collider objects are found by name across the whole scene and destroyed. The four
	/// wheels are then reparented to the car's parent so they stop following the body. Each gets
	/// its own Rigidbody and an explosion push of 1000 to 1999, since Unity's integer Random.Range
	/// excludes its maximum.
	/// </summary>
	void DestroyCar()
	{
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Obstacle_Explosion01, false);

		Debug.Log("DestroyCar");

		#region ShatterWheels
			Destroy(GameObject.Find("WheelColliders"));
			Destroy(GameObject.Find("WheelCollidersHelpers"));
			
			initializeWheelsGeneric = transform.GetComponent<IntitializeWheels>();
			
			initializeWheelsGeneric.wheelsFL.parent = transform.parent;
			initializeWheelsGeneric.wheelsFR.parent = transform.parent;
			initializeWheelsGeneric.wheelsRL.parent = transform.parent;
			initializeWheelsGeneric.wheelsRR.parent = transform.parent;
			
			initializeWheelsGeneric.wheelsFL.gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000,2000), transform.position, 10, 6);
			initializeWheelsGeneric.wheelsFR.gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000,2000), transform.position, 10, 6);
			initializeWheelsGeneric.wheelsRL.gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000,2000), transform.position, 10, 6);
			initializeWheelsGeneric.wheelsRR.gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000,2000), transform.position, 10, 6);
			
			transform.rigidbody.AddExplosionForce(100000, transform.position, 10, 6);
		#endregion
		#region Explosion
			// The explosion prefab is loaded from Resources and placed at the scene object named
			// BodyCollider.
			GameObject explosion = Instantiate(Resources.Load("Particles/Explosion_Fire")) as GameObject;
			explosion.transform.position = GameObject.Find("BodyCollider").transform.position;
		#endregion
	}

	/// <summary>
	/// carRigidbody is set at once, and centerOfMass is polled every frame until the child exists.
	/// </summary>
	IEnumerator InitializeCenterOfMass()
	{
		carRigidbody = transform.GetComponent<Rigidbody>();
		
		centerOfMass = transform.FindChild("CenterOfMass");
		while (centerOfMass == null)
		{
			centerOfMass = transform.FindChild("CenterOfMass");
			yield return null;
		}
	}



	/// <summary>
	/// The base version only starts the center-of-mass lookup, and subclasses can override it.
	/// </summary>
	public virtual void SetDamagePoint()
	{
		StartCoroutine(InitializeCenterOfMass());
	}

	/// <summary>
	/// The base version only turns off the static WheelCar.playAnimationSuspension flag.
	/// </summary>
	public virtual void SetWheelsParent()
	{
		WheelCar.playAnimationSuspension = false;
	}

	/// <summary>
	/// Empty in the base class, so it does nothing unless a subclass overrides it.
	/// </summary>
	public virtual void SetWheelsDrill()
	{

	}

	public virtual void ChangeAnimation()
	{

	}


	/// <summary>
	/// Nothing runs while the component is disabled. The tag checks are separate ifs rather than
	/// else-ifs. Pickups, the finish and tutorial triggers disable the other collider so they are
	/// handled once, while Death and the transform zones leave it enabled.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if (enabled)
		{
			if (other.tag == "Finish") // player enter finish
			{
				other.enabled = false;
				TriggerFinishReachedEvent();
			}


			if (other.tag == "Death") // player drops in to the Junkyard
			{
				TriggerCarIsDeadEvent();
			}

			if (other.tag == "Coins") // player colects coins
			{
				other.enabled = false;

				// Both branches zero timeForColectCoins, so the 0.5 s threshold is measured from
				// the previous coin. In a chain, the pitch is set before the step is added: after
				// a reset the pitch is 1.0, then the next chained coin also plays at 1.0 and moves
				// the step to 0.1, and the one after plays at 1.1.
				if (LevelController.timeForColectCoins < 0.5f) {
					LevelController.coinsSound.audioSource.PlayOneShot(LevelController.coinsSound.audioSource.clip);
					LevelController.coinsSound.audioSource.volume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
					LevelController.coinsSound.audioSource.pitch = 1 + LevelController.pitchForColectCoins;
					LevelController.pitchForColectCoins += 0.1f;
					LevelController.timeForColectCoins = 0;
				}
				else {
					LevelController.pitchForColectCoins = 0;
					LevelController.timeForColectCoins = 0;
					LevelController.coinsSound.audioSource.PlayOneShot(LevelController.coinsSound.audioSource.clip);
					LevelController.coinsSound.audioSource.volume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
					LevelController.coinsSound.audioSource.pitch = 1 + LevelController.pitchForColectCoins;
				}

				other.gameObject.transform.GetComponent<ColectablesAnimation>().ColectableAnimation(coinsTextPos);
				TriggerObjectColectedEvent(Colectables.Coins);
			}

			if (other.tag == "LifeBonus") // player colects life upgrade
			{
				// A life pickup adds 10 and caps the total at 100. For example, 95 becomes 105,
				// which is clamped to 100. The life event is then raised with up set to true.
				LevelController.carLife += 10;
				
				if (LevelController.carLife > 100)
				{
					LevelController.carLife = 100;
				}

				other.enabled = false;
				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Collectables_Life, false);

				other.gameObject.transform.GetComponent<ColectablesAnimation>().ColectableAnimation(lifeTextPos);
				TriggerLifeChangedEvent(LevelController.carLife, true);
				TriggerObjectColectedEvent(Colectables.Life);
			}

			if (other.tag == "Artefact") // player colects xp bonus
			{
				other.enabled = false;

				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Collect_Artefact, false);

				other.gameObject.transform.GetComponent<ColectablesAnimation>().ColectableAnimation(XPTextPos);
				TriggerObjectColectedEvent(Colectables.Artefact);
			}

			if (other.tag == "TimeBonus") // player colects time bonus
			{
				other.enabled = false;
				
				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Collectables_Time, false);

				
				other.gameObject.transform.GetComponent<ColectablesAnimation>().ColectableAnimation(timeTextPos);
				TriggerObjectColectedEvent(Colectables.TimeBonus);
			}

			if (other.tag == "NormalTruck") // invisible box for NORMAL transformation		
			{
				TriggerNextTransformEvent(TransformMode.Truck);
			}

			if (other.tag == "GunTruck") // invisible box for GUN transformation			
			{
				TriggerNextTransformEvent(TransformMode.Gun);

				// Each gun, drill or heli tutorial flag is per car instance and is set only when
				// the tutorial actually opens. That happens when the saved setting is on, and then
				// at most once for this car.
				if(isShowGunTutorial == false) // check if tutorial for gun is showed at all
				{
					if(Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial)
					{
						isShowGunTutorial = true;
						
						Singleton<LevelController>.Instance.WhatTutorialType = TutorialType.tutorial_gun;
						Singleton<LevelController>.Instance.InGameTutorial();
					}
				}
			}

			if (other.tag == "DrillTruck") // invisible box for DRILL transformation			
			{
				TriggerNextTransformEvent(TransformMode.Drill);

				if(isShowDrillTutorial == false) // check if tutorial for drill is showed at all
				{
					if(Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showDrillTutorial)
					{
						isShowDrillTutorial = true;
						
						Singleton<LevelController>.Instance.WhatTutorialType = TutorialType.tutorial_drill;
						Singleton<LevelController>.Instance.InGameTutorial();
					}
				}
			}

			if (other.tag == "HeliTruck") // invisible box for HELIOCPTER transformation			
			{
				TriggerNextTransformEvent(TransformMode.Helicopter);

				if(isShowHeliTutorial == false) // check if tutorial for helicopter is showed at all
				{
					if(Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showChopperTutorial)
					{
						isShowHeliTutorial = true;
						
						Singleton<LevelController>.Instance.WhatTutorialType = TutorialType.tutorial_heli;
						Singleton<LevelController>.Instance.InGameTutorial();
					}
				}
			}

			if (other.tag == "Tutorial")
			{
				other.enabled = false;
				TriggerNextTutoriaEvent();
			}
		}
	}
	
	// helper properties
	public static float SpeedForTweenRoti = 0.5f;

	/// <summary>
	/// These are static, so they hold one set of wheel local positions shared by all cars.
	/// IntitializeWheels.Start writes them.
	/// </summary>
	public static Vector3 wheelFLPos;
	public static Vector3 wheelFRPos;
	public static Vector3 wheelRLPos;
	public static Vector3 wheelRRPos;
	
	private bool isShowGunTutorial = false;
	private bool isShowHeliTutorial = false;
	private bool isShowDrillTutorial = false;
	
	//car rigidbody and center of mass
	public Rigidbody carRigidbody;
	public Transform centerOfMass;

	/// <summary>
	/// Counts the seconds during which a damage line was blocked. It is zeroed at initialization
	/// and for each clear line.
	/// </summary>
	private float timeDamage = 0;

	//ray cast for damage
	protected Transform rayCastDamageOrigin;
	protected Transform rayCastDamageDestination;

	Vector3 lifeTextPos;
	Vector3 coinsTextPos;
	Vector3 timeTextPos;
	Vector3 XPTextPos;

	protected CarUpgrade carUpgrade;
	protected GameStatus gameStatus;

	/// <summary>
	/// Fetched only in DestroyCar, so the car needs an IntitializeWheels component with all four
	/// wheel transforms assigned.
	/// </summary>
	IntitializeWheels initializeWheelsGeneric;
}
