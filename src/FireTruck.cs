/*
 * Drives a wheeled truck carrying a turret whose weapon depends on the saved upgrade level: levels
 * 0 and 1 fire cloned bullets from one or two spinning barrels, and level 2 fires a mortar with a
 * recoiling barrel. Start launches a coroutine that waits for the game status, the named scene
 * parts and the transform controller, then subscribes SetGunTruck, which parents the projectile
 * template to the turret arm and sets fireTruckInitialized. Move does no turret or firing work
 * until that flag is set. After that, each Move call runs the fire controller and aims the turret
 * at the target that the trigger callbacks lock in the shared static fields, or eases the turret
 * home when there is none, while OnGUI draws a lock-on reticle with a life bar over that target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireTruck : WheelCar 
{
	//variables
	private GameObject mainBullet;
	private GameObject muzzleFlash;
	private GameObject muzzleFlash002;
		
	private GameObject turretBaseZ;
	private GameObject turretArmX;
	private GameObject turretGun;
	private GameObject turretGun002;
	/// <summary>
	/// Static, so every FireTruck instance shares these aim-point transforms, which are found by
	/// name during initialization.
	/// </summary>
	public static Transform secondPointFireDirection = null;
	public static Transform secondPointFireDirection002 = null;
	/// <summary>
	/// Shots per minute, taken from fireRate or fireRateLaser; the interval between shots is 60 /
	/// this value, e.g. 900 gives about 0.067 s.
	/// </summary>
	private float fireRatePerMinute;
	/// <summary>
	/// Seconds since the last shot, compared with 60 / fireRatePerMinute in ShootBigGun; it is
	/// reset to one full interval on trigger release so the next press fires at once.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Shared by all instances: set when a DynamicObject stays in the trigger, cleared when that
	/// object leaves and in OnEnable; Move homes the turret while it is false.
	/// </summary>
	public static bool objectFound = false;
    /// <summary>
    /// Cleared when a mortar shot starts the recoil tween, and set again only by ReadyToShoot after
    /// the return tween finishes.
    /// </summary>
    bool laserGunReady = true;
	/// <summary>
	/// Locked target, replaced only while objectFound is false, so the first DynamicObject found
	/// stays locked until it exits.
	/// </summary>
	public static Transform objectForHit = null;
	
	/// <summary>
	/// Local Euler angles captured in SetGunTruck; HomeTurretPosition eases the base's z and the
	/// arm's x back to these.
	/// </summary>
	Vector3 initialPositionTurretBaseZ;
	Vector3 initialPositionTurretArmX;
	bool homePosition = true;
	
	/// <summary>
	/// Multiplier on Time.deltaTime for every turret LerpAngle; set to 3, so at 60 fps each frame
	/// closes 5% of the remaining angle.
	/// </summary>
	float lerpTurretSpeed;
	
	TransformController transformController;
	
	/// <summary>
	/// Set only by SetGunTruck; gates the turret and firing work in Move and the dust toggling in
	/// OnEnable and OnDisable.
	/// </summary>
	bool fireTruckInitialized = false;
	
	/// <summary>
	/// Indexed by fireRateIndex, which is 0 for upgrade 0 and currentColor otherwise; both arrays
	/// hold four entries.
	/// </summary>
	float[] fireRate;
	float[] fireRateLaser;
	
	Transform rayCastDamageDestination1;
	
	ITweenAnimation tween;
	
	IntitializeWheels initializeWheels;
	
	Transform collidersForCar;
	
	/// <summary>
	/// Registered with the sound manager in SetWheelsParent; their audioSource fields are used from
	/// then on and destroyed in OnDisable.
	/// </summary>
	SpecialSounds gunEngine = new SpecialSounds(SoundNames.Truck_EngineTruck,null);
	SpecialSounds miniGunEngine = new SpecialSounds(SoundNames.Truck_MinigunLoop,null);
	SpecialSounds bulletSound = new SpecialSounds(SoundNames.Truck_MinigunRotating,null);
	SpecialSounds laserSound = new SpecialSounds(SoundNames.Truck_GunShot03,null);
	SpecialSounds rotateUpMinigunSound = new SpecialSounds(SoundNames.Truck_GunShootIn,null);
	SpecialSounds rotateDownMinigunSound = new SpecialSounds(SoundNames.Truck_GunShootOut,null);
	bool shootingWasActive = false;
	bool isShooting = false;
	/// <summary>
	/// Seconds the trigger has been held, driving barrel spin-up: below 0.5 the barrel turns 50 *
	/// timp degrees per frame and nothing fires; on release it is capped at 1 and counts back down
	/// to 0.
	/// </summary>
	float timp = 0;
	/// <summary>
	/// Lets the spin-up sound start just once per trigger press; cleared on release.
	/// </summary>
	bool rotateUpStart = false;
	
	//targetlock variables
	Texture2D TargetLockedTexture;
	Texture2D TargetLifeTexture;
	float tempTargetMaxLife;
	float tempTargetLife;
	float lifeSize;
	
	 //MONOBEHAVIOUR FUNCTION-----------------------------------------------------------------|
	public override void Start() 
	{
		// Base setup runs first; the coroutine then waits across frames for objects that may not
		// exist yet.
		base.Start();
		
		StartCoroutine(InitializeFireTruck());
	}
	
	/// <summary>
	/// Each lookup below retries once per frame, logging an error each time, until it succeeds, so
	/// initialization can span several frames and has no timeout.
	/// </summary>
	IEnumerator InitializeFireTruck()
	{
		//Load game status manager
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		
		while(gameStatus == null)
		{
			Debug.LogError("gameStatus Not Found");
			gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
			yield return null;
		}
		
		//Base car upgrade engine.
		carUpgrade = gameStatus.GetCarUpgrade((int)CarType.FireTruck);
		
		engine = new WheelCarProperties(50f,100f,150f);
		
		// Upgrade 2 uses the mortar prefab; any other upgrade uses the bullet prefab.
		if(carUpgrade.currentUpgrade != 2)
		{
			mainBullet = (GameObject)Resources.Load("Bullet/BulletPosition");	
		}
		else
		{
			mainBullet = (GameObject)Resources.Load("Bullet/Mortar");
		}
		
		// The loaded prefab is replaced by a scene instance, which SetGunTruck later parents to
		// the turret arm and deactivates for use as the clone template.
		mainBullet = (GameObject)Instantiate(mainBullet);
		
		// Each upgrade level looks up its own set of named turret parts; level 1 also has a second
		// barrel, muzzle flash and aim point.
		if(carUpgrade.currentUpgrade == 0)
		{
			muzzleFlash = GameObject.Find("MuzzleFlash");
			while(muzzleFlash == null)
			{
				muzzleFlash = GameObject.Find("MuzzleFlash");
				Debug.LogError("MuzzleFlash Not Found");
				yield return null;
			}
			turretBaseZ = GameObject.Find("Weapon_RoundBase");
			while(turretBaseZ == null)
			{
				turretBaseZ = GameObject.Find("Weapon_RoundBase");
				Debug.LogError("turretBaseZ Not Found");
				yield return null;
			}
			turretArmX = GameObject.Find("Weapon_SmallArmPivot");
			while(turretArmX == null)
			{
				turretArmX = GameObject.Find("Weapon_SmallArmPivot");
				Debug.LogError("turretArmX Not Found");
				yield return null;
			}
			
			turretGun = GameObject.Find("Weapon_Turret");
			while(turretGun == null)
			{
				turretGun = GameObject.Find("Weapon_Turret");
				Debug.LogError("turretGun Not Found");
				yield return null;
			}
			secondPointFireDirection = GeneralFunctions.FindComponent<Transform>("SecondPointDirection");
		  while (secondPointFireDirection == null) {
			secondPointFireDirection = GeneralFunctions.FindComponent<Transform>("SecondPointDirection");
			Debug.LogError ("secondPointFireDirection Not Found");
			yield return null;
		  }
		}
		
		if(carUpgrade.currentUpgrade == 1)
		{
			muzzleFlash = GameObject.Find("MuzzleFlash001");
			while(muzzleFlash == null)
			{
				muzzleFlash = GameObject.Find("MuzzleFlash001");
				Debug.LogError("MuzzleFlash Not Found");
				yield return null;
			}
			
			muzzleFlash002 = GameObject.Find("MuzzleFlash002");
			while(muzzleFlash002 == null)
			{
				muzzleFlash002 = GameObject.Find("MuzzleFlash002");
				Debug.LogError("muzzleFlash002 Not Found");
				yield return null;
			}
			
			
			turretBaseZ = GameObject.Find("Weapon_RoundBase001");
			while(turretBaseZ == null)
			{
				turretBaseZ = GameObject.Find("Weapon_RoundBase001");
				Debug.LogError("turretBaseZ Not Found");
				yield return null;
			}
			turretArmX = GameObject.Find("Weapon_SmallArmPivot001");
			while(turretArmX == null)
			{
				turretArmX = GameObject.Find("Weapon_SmallArmPivot001");
				Debug.LogError("turretArmX Not Found");
				yield return null;
			}
			
			turretGun = GameObject.Find("Weapon_Turret001");
			while(turretGun == null)
			{
				turretGun = GameObject.Find("Weapon_Turret001");
				Debug.LogError("turretGun Not Found");
				yield return null;
			}
			
			turretGun002 = GameObject.Find("Weapon_Turret002");
			while(turretGun002 == null)
			{
				turretGun002 = GameObject.Find("Weapon_Turret002");
				Debug.LogError("turretGun002 Not Found");
				yield return null;
			}
			
			secondPointFireDirection = GeneralFunctions.FindComponent<Transform>("SecondPointDirection001");
			while(secondPointFireDirection == null)
			{
				secondPointFireDirection = GeneralFunctions.FindComponent<Transform>("SecondPointDirection001");
				Debug.LogError("secondPointFireDirection Not Found");
				yield return null;
			}
			
			secondPointFireDirection002 = GeneralFunctions.FindComponent<Transform>("SecondPointDirection002");
			while(secondPointFireDirection002 == null)
			{
				secondPointFireDirection002 = GeneralFunctions.FindComponent<Transform>("SecondPointDirection002");
				Debug.LogError("secondPointFireDirection Not Found");
				yield return null;
			}
		}
		
		if(carUpgrade.currentUpgrade == 2)
		{
			// Level 2 needs the tween manager for the barrel recoil in ShootBigGun.
			tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
			while(tween == null)
			{
				tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
				Debug.LogError("tween Not Found");
				yield return null;
			}
			
			muzzleFlash = GameObject.Find("MuzzleFlash");
			while(muzzleFlash == null)
			{
				muzzleFlash = GameObject.Find("MuzzleFlash");
				Debug.LogError("MuzzleFlash Not Found");
				yield return null;
			}
			turretBaseZ = GameObject.Find("Weapon_RoundBase002");
			while(turretBaseZ == null)
			{
				turretBaseZ = GameObject.Find("Weapon_RoundBase002");
				Debug.LogError("turretBaseZ Not Found");
				yield return null;
			}
			turretArmX = GameObject.Find("Weapon_SmallArmPivot002");
			while(turretArmX == null)
			{
				turretArmX = GameObject.Find("Weapon_SmallArmPivot002");
				Debug.LogError("turretArmX Not Found");
				yield return null;
			}
			
			turretGun = GameObject.Find("Cylinder244");
			while(turretGun == null)
			{
				turretGun = GameObject.Find("Cylinder244");
				Debug.LogError("Cylinder242 Not Found");
				yield return null;
			}
			secondPointFireDirection = GeneralFunctions.FindComponent<Transform>("SecondPointDirection");
			while(secondPointFireDirection == null)
			{
				secondPointFireDirection = GeneralFunctions.FindComponent<Transform>("SecondPointDirection");
				Debug.LogError("secondPointFireDirection Not Found");
				yield return null;
			}
		}
		
		//Transform controller
		transformController = Singleton<LevelController>.Instance.GetTransformController();
		while(transformController == null)
		{
			transformController = Singleton<LevelController>.Instance.GetTransformController();
			yield return null;
		}		
		
		// SetGunTruck finishes setup when the car animation completes, and it removes itself after
		// its first call.
		TransformController.onCarAnimationComplete += SetGunTruck;

		// Upgrade 0 uses index 0; e.g. upgrade 1 with currentColor 2 gives 900 shots per minute.
		int fireRateIndex = 0;
		if(carUpgrade.currentUpgrade == 1 || carUpgrade.currentUpgrade == 2)
		{
			fireRateIndex = carUpgrade.currentColor;
		}

		fireRate = new float[4]{600, 600, 900, 1200};
		fireRateLaser = new float[4]{1000, 200, 300, 400};
		
		if(carUpgrade.currentUpgrade != 2)
		{
			fireRatePerMinute = fireRate[fireRateIndex];	
		}
		else
		{
			fireRatePerMinute = fireRateLaser[fireRateIndex];	
		}
		
		// Starting at exactly one interval means the first ShootBigGun call adds deltaTime,
		// exceeds the interval and fires.
		currentTime = 60f /fireRatePerMinute;
		
		// Flashes stay hidden until a shot shows one for 0.05 s.
		muzzleFlash.SetActive(false);
		
		if(carUpgrade.currentUpgrade == 1)
		{
			muzzleFlash002.SetActive(false);
		}
		
		lerpTurretSpeed = 3;
		
		// The lock texture is instantiated, while the life texture is used as loaded.
		TargetLockedTexture = (Texture2D)Instantiate(Resources.Load("Textures/TargetLock"));
		
		TargetLifeTexture = Resources.Load("Textures/ObjectLife") as Texture2D;
	}
	
	void OnEnable()
	{
		// Clears the shared lock flag so a re-enabled truck starts with no target.
		objectFound = false;
		
		// Wheel dust is touched only once setup has completed.
		if(fireTruckInitialized)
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
	
	void OnDisable()
	{
		if(fireTruckInitialized)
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
		// Destroys the audio sources of all six special sounds; OnEnable does not set them up
		// again.
		Destroy(gunEngine.audioSource);
		Destroy(miniGunEngine.audioSource);
		Destroy(bulletSound.audioSource);
		Destroy(laserSound.audioSource);
		Destroy(rotateUpMinigunSound.audioSource);
		Destroy(rotateDownMinigunSound.audioSource);
	}
	
	public override void SetDamagePoint()
	{
		base.SetDamagePoint();	
		
		// Among the damage ray destinations and body colliders, only children whose names contain
		// "Fire" stay active, and the rest are switched off.
		rayCastDamageDestination1 = gameObject.transform.FindChild("RayCastDamageDestination");
		
		for(int i = 0; i < rayCastDamageDestination1.childCount; i++)
		{
			if(rayCastDamageDestination1.GetChild(i).name.Contains("Fire"))
			{
				rayCastDamageDestination1.GetChild(i).transform.gameObject.SetActive(true);
			}
			else
			{
				rayCastDamageDestination1.GetChild(i).transform.gameObject.SetActive(false);
			}
		}
		
		collidersForCar = gameObject.transform.FindChild("BodyCollider");
		
		for(int i = 0; i < collidersForCar.childCount; i++)
		{
			if(collidersForCar.GetChild(i).name.Contains("Fire"))
			{
				collidersForCar.GetChild(i).transform.gameObject.SetActive(true);
			}
			else
			{
				collidersForCar.GetChild(i).transform.gameObject.SetActive(false);
			}
		}
		
		// Moves the rigidbody's center of mass to the centerOfMass marker's local position.
		carRigidbody.centerOfMass = centerOfMass.localPosition;
	}

	
	//DELEGATE METHODS-----------------------------------------------------------------||
	void SetGunTruck(int currentTransform)
	{
		// Unsubscribes first so this handler runs only once.
		TransformController.onCarAnimationComplete -= SetGunTruck;
		

		// Home angles are captured now, after the car animation, so HomeTurretPosition returns to
		// this pose.
		initialPositionTurretBaseZ = turretBaseZ.transform.localEulerAngles;
		initialPositionTurretArmX = turretArmX.transform.localEulerAngles;
		
		// The template sits at the arm's origin; upgrade 2 points it 90 degrees about x and the
		// others 180 degrees about z, and bullet clones inherit this rotation while mortar clones
		// get zero rotation.
		mainBullet.transform.parent = turretArmX.transform;
		mainBullet.transform.localPosition = Vector3.zero;
		if(carUpgrade.currentUpgrade == 2)
		{
			mainBullet.transform.localEulerAngles = new Vector3(90,0,0);
		}
		else
		{
			mainBullet.transform.localEulerAngles = new Vector3(0,0,180);
		}
		// Inactive so the template itself never acts; its clones start inactive too and are
		// activated when spawned.
		mainBullet.SetActive(false);
		
		// From here on, Move runs the fire controller and turret aiming.
		fireTruckInitialized = true;
	}
	
	public override void SetWheelsParent()
	{
		base.SetWheelsParent();
		
		//Search wheels
		initializeWheels = transform.GetComponent<IntitializeWheels>();
		//Wheels Parent
		initializeWheels.wheelsFL.parent = initializeWheels.wheelsParent;
		initializeWheels.wheelsFR.parent = initializeWheels.wheelsParent;
		initializeWheels.wheelsRL.parent = initializeWheels.wheelsParent;
		initializeWheels.wheelsRR.parent = initializeWheels.wheelsParent;
		
		//Wheel scale to 1
		initializeWheels.wheelsFL.localScale = new Vector3(1,1,1);
		initializeWheels.wheelsFR.localScale = new Vector3(1,1,1);
		initializeWheels.wheelsRL.localScale = new Vector3(1,1,1);
		initializeWheels.wheelsRR.localScale = new Vector3(1,1,1);
		
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		carUpgrade = gameStatus.GetCarUpgrade((int)CarType.FireTruck);
		
		// For upgrade 2, every grandchild of wheelsParent whose name contains "Heli" is hidden.
		if(carUpgrade.currentUpgrade == 2)//if car is flying car
		{
			for(int i = 0; i < initializeWheels.wheelsParent.childCount; i++)
			{
				for(int j = 0; j < initializeWheels.wheelsParent.GetChild(i).childCount; j++)
				{
					if(initializeWheels.wheelsParent.GetChild(i).GetChild(j).name.Contains("Heli"))
					{
						initializeWheels.wheelsParent.GetChild(i).GetChild(j).gameObject.SetActive(false);
					}
				}
			}
				
		}
		
		
		Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(gunEngine,true);
		Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(miniGunEngine,true);
		Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(bulletSound,true);
		Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(laserSound,true);
		Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(rotateUpMinigunSound,true);
		Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound(rotateDownMinigunSound,true);
		// The spin, shot and spin-direction sounds start silent and are raised only when used; the
		// one-shot ones also stop looping.
		miniGunEngine.audioSource.volume = 0;
		
		bulletSound.audioSource.volume = 0;
		bulletSound.audioSource.loop = false;

		
		laserSound.audioSource.volume = 0;
		laserSound.audioSource.loop = false;
		
		rotateUpMinigunSound.audioSource.volume = 0;
		rotateUpMinigunSound.audioSource.loop = false;
		
		rotateDownMinigunSound.audioSource.volume = 0;
		rotateDownMinigunSound.audioSource.loop = false;
	}
	
	public override void SetWheelsDrill()
	{
		base.SetWheelsDrill();
		
		initializeWheels = transform.GetComponent<IntitializeWheels>();
		
		tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
		
		//Tween drills
		tween.MakeTween(MoveTween.MoveTo,initializeWheels.wheelsFLCollider.gameObject,GenericCar.wheelFLPos.x,GenericCar.wheelFLPos.y,GenericCar.wheelFLPos.z,GenericCar.SpeedForTweenRoti,iTween.EaseType.linear,true,"TweenDone",base.gameObject,0);
		tween.MakeTween(MoveTween.MoveTo,initializeWheels.wheelsFRCollider.gameObject,GenericCar.wheelFRPos.x,GenericCar.wheelFRPos.y,GenericCar.wheelFRPos.z,GenericCar.SpeedForTweenRoti,iTween.EaseType.linear,true,"TweenDone",base.gameObject,0);
		tween.MakeTween(MoveTween.MoveTo,initializeWheels.wheelsRLCollider.gameObject,GenericCar.wheelRLPos.x,GenericCar.wheelRLPos.y,GenericCar.wheelRLPos.z,GenericCar.SpeedForTweenRoti,iTween.EaseType.linear,true,"TweenDone",base.gameObject,0);
		tween.MakeTween(MoveTween.MoveTo,initializeWheels.wheelsRRCollider.gameObject,GenericCar.wheelRRPos.x,GenericCar.wheelRRPos.y,GenericCar.wheelRRPos.z,GenericCar.SpeedForTweenRoti,iTween.EaseType.linear,true,"TweenDone",base.gameObject,0);		
	}
	
	/// <summary>
	/// Called every frame that firing is allowed: it accumulates time and fires once per interval,
	/// e.g. 600 per minute allows a shot every 0.1 s. At most one shot fires per frame, so frames
	/// longer than the interval lower the real rate.
	/// </summary>
	void ShootBigGun()
	{
		currentTime += Time.deltaTime;
		if(currentTime >  60f/fireRatePerMinute)
		{
			if(carUpgrade.currentUpgrade == 2)
			{
		       // Mortar shots also wait for the recoil cycle: the barrel tweens to y -0.5 in 0.2
		       // s, RevertLaserGun tweens it back to -1.1 in 0.2 s, then ReadyToShoot re-arms.
		       // currentTime keeps growing meanwhile and is reset only when a shot fires.
		       if (laserGunReady) {
					laserGunReady = false;
					tween.MakeTween (MoveTween.MoveTo, turretGun, turretGun.transform.localPosition.x, -0.5f, turretGun.transform.localPosition.z, 0.2f, iTween.EaseType.easeInExpo, true, "RevertLaserGun", base.gameObject, 0);
					InstantiateMortar ();
					currentTime = 0;
					laserSound.audioSource.PlayOneShot (laserSound.audioSource.clip);
					// Shot volume is random, between half and full effects volume.
					laserSound.audioSource.volume = UnityEngine.Random.Range ((Singleton<GameManager>.Instance.GetSoundManager ().GetFxVolume () / 2), Singleton<GameManager>.Instance.GetSoundManager ().GetFxVolume ());
				}
			}
			else
			{
				// Upgrade 1 fires both barrels in the same frame.
				InstantiateBullet();
				if(carUpgrade.currentUpgrade == 1)
				{
					InstantiateBullet002();	
				}
				currentTime = 0;
				bulletSound.audioSource.PlayOneShot(bulletSound.audioSource.clip);
				bulletSound.audioSource.volume = UnityEngine.Random.Range((Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume() / 2),Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume());
			}
		}
	}
	
	void InstantiateMortar()
	{
		// Clone of the inactive template, made active, placed at the muzzle with zero rotation and
		// launched at 100 units per second along the truck's forward direction in world space.
		GameObject mortar = (GameObject)Instantiate(mainBullet);
		mortar.SetActive(true);
		mortar.transform.position = muzzleFlash.transform.position;
		mortar.transform.eulerAngles = Vector3.zero;
		mortar.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward * 100);
		muzzleFlash.SetActive(true);
		
		// The flash is hidden again after 0.05 s.
		Invoke("DisableFlash",0.05f);
	}
	
	void InstantiateBullet()
	{
		GameObject b = (GameObject)Instantiate(mainBullet);
		b.SetActive(true);
		b.transform.position = muzzleFlash.transform.position;
		// Pitch spread: integer Random.Range(-3, -1) returns -3 or -2, so each bullet tilts 2 or 3
		// degrees from the template's x angle.
		b.transform.eulerAngles = new Vector3(mainBullet.transform.eulerAngles.x+UnityEngine.Random.Range(-3,-1),mainBullet.transform.eulerAngles.y,
		                                      mainBullet.transform.eulerAngles.z);
		if(carUpgrade.currentUpgrade != 2)
		{
			b.GetComponent<Bullet>().enabled = true;
		}
		muzzleFlash.SetActive(true);
		
		Invoke("DisableFlash",0.05f);
	}
	
	void InstantiateBullet002()
	{
		// Same as InstantiateBullet, but from the second muzzle and with its own flash timer.
		GameObject b = (GameObject)Instantiate(mainBullet);
		b.SetActive(true);
		b.transform.position = muzzleFlash002.transform.position;
		b.transform.eulerAngles = new Vector3(mainBullet.transform.eulerAngles.x+UnityEngine.Random.Range(-3,-1),mainBullet.transform.eulerAngles.y,
		                                      mainBullet.transform.eulerAngles.z);
		b.GetComponent<Bullet>().enabled = true;
		muzzleFlash002.SetActive(true);
		
		Invoke("DisableFlash002",0.05f);
	}
	
	void DisableFlash()
	{
		muzzleFlash.SetActive(false);
	}
	
	void DisableFlash002()
	{
		muzzleFlash002.SetActive(false);
	}
	
	/// <summary>
	/// Per-frame fire logic. Engine sound: at half of maxRPM, pitch is 0.8 + 0.2 = 1.0 and volume
	/// is fxVolume + 0.05; both are updated only while the effects volume is above zero.
	/// </summary>
	void FireTruckController(UserInput inputReader)
	{
		if(gunEngine.audioSource != null)
		{
			float fxVolume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
			if(fxVolume > 0)
			{
				gunEngine.audioSource.volume = fxVolume + Mathf.Abs(0.1f / engine.maxRPM * engine.RPM);
				gunEngine.audioSource.pitch = 0.8f + Mathf.Abs(0.4f / engine.maxRPM * engine.RPM);
			}
		}
		
		
		
		if(inputReader.fire)
		{		
		  // Barrel weapons need 0.5 s of spin-up before firing; the mortar fires straight away.
		  if(carUpgrade.currentUpgrade !=2)
		  {	
			shootingWasActive = true;
			timp += Time.deltaTime;
			// Spin-up: rotation per frame grows with timp, e.g. 12.5 degrees at timp 0.25; the
			// second barrel spins the opposite way.
			if (timp<0.5) {
				turretGun.transform.Rotate (Vector3.up * 50 * timp);

				if(carUpgrade.currentUpgrade ==1)
				{
					turretGun002.transform.Rotate ( - Vector3.up * 50 * timp);
				}
				
				if (!rotateUpStart)
				{
					rotateUpStart = true;
					rotateUpMinigunSound.audioSource.Play ();
					rotateUpMinigunSound.audioSource.volume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
				}
			} else {
				// Once firing starts, the fire tutorial arrow is removed and the saved tutorial
				// flag is cleared, on every firing frame.
				Singleton<LevelController>.Instance.tutorialManager.DestroyFireArrow();
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial = false;
				ShootBigGun();
				rotateUpMinigunSound.audioSource.volume = 0;
				miniGunEngine.audioSource.volume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
				  // Full spin is a fixed 50 degrees per frame, so its speed follows the frame
				  // rate.
				  turretGun.transform.Rotate (Vector3.up * 50);
				  if(carUpgrade.currentUpgrade ==1)
				  {
				  	turretGun002.transform.Rotate (- Vector3.up * 50);
				  }
			}
				
		  }
		  else
		  {
		  	ShootBigGun();
		  }
		}
		else
		{
			//Disable spinning barrel sound
			if(shootingWasActive)
			{
					// On the first frame after release, the loops are silenced, timp is capped at
					// 1, the spin-down clip is started, and a smoke effect is dropped at the main
					// muzzle.
					miniGunEngine.audioSource.volume = 0;
				rotateUpMinigunSound.audioSource.volume = 0;
				
				
				shootingWasActive = false;
				if (timp>1){timp=1.0f;}

				rotateUpStart = false;
				
				// Starting timp seconds before the clip's end makes the sound last as long as the
				// spin-down below, e.g. a 0.3 s hold plays the last 0.3 s.
				rotateDownMinigunSound.audioSource.time = rotateDownMinigunSound.audioSource.clip.length - timp;
				rotateDownMinigunSound.audioSource.Play();
				rotateDownMinigunSound.audioSource.volume = Singleton<GameManager>.Instance.GetSoundManager().GetFxVolume();
				
				GameObject smoke = (GameObject)Instantiate(Resources.Load("Particles/GunSmoke"));
				smoke.transform.position = muzzleFlash.transform.position;
				smoke.transform.eulerAngles = Vector3.zero;
			}
			if(carUpgrade.currentUpgrade != 2)
			{
				// Spin-down: timp falls by deltaTime each frame until it reaches 0, and the barrel
				// turns 50 * timp degrees per frame, so a capped timp winds down over 1 second.
				timp -= Time.deltaTime;
				if (timp<0.0f){timp=0;}
				turretGun.transform.Rotate (Vector3.up * 50 * timp);
				if(carUpgrade.currentUpgrade ==1)
				{
					turretGun002.transform.Rotate ( - Vector3.up * 50 * timp);
				}
			}
			
			// Reset to one full interval so the first shot of the next press fires immediately.
			currentTime = 60f /fireRatePerMinute;
		}
	}	
	
	/// <summary>
	/// Tween callback from ShootBigGun: returns the barrel to y -1.1, then calls ReadyToShoot.
	/// </summary>
	void RevertLaserGun()
	{
		tween.MakeTween(MoveTween.MoveTo,turretGun,turretGun.transform.localPosition.x,-1.1f,turretGun.transform.localPosition.z,0.2f,iTween.EaseType.easeOutExpo,true,"ReadyToShoot",base.gameObject,0);
	}
	
	void ReadyToShoot()
	{
		laserGunReady = true;
	}
	
	/// <summary>
	/// Aims the turret at objectForHit: the base yaws about local z and the arm pitches about local
	/// x, both eased with LerpAngle so they close part of the gap each frame.
	/// </summary>
	void MoveTurret()
	{
		if(objectFound)
		{
			if(objectForHit != null)
			{
				homePosition = false;
				
				
				// Heading to the target in degrees on the x/z plane, measured from the turret
				// base.
				float angle =  Mathf.Atan2(turretBaseZ.transform.position.z - objectForHit.position.z, turretBaseZ.transform.position.x - objectForHit.position.x) * 180 / Mathf.PI;
				
				// Target angle in degrees in the arm's z/y plane; it is combined below with a
				// fixed 44-degree offset and the truck's own x tilt.
				float turretGunRotation = Mathf.Atan2( turretArmX.transform.position.z - objectForHit.position.z, turretArmX.transform.position.y - objectForHit.position.y) * 180 / Mathf.PI;
				
				float recieveTurretXRotation = turretArmX.transform.localEulerAngles.x;
				float recieveTurretZRotation = turretBaseZ.transform.localEulerAngles.z;
				
				
				// e.g. a turretGunRotation of -100 with a level truck gives an elevation of -56,
				// inside the -40..-90 band, so the arm eases toward -56.
				float elevation = 44 + turretGunRotation - transform.localEulerAngles.x;
			
				// A single wrap back into -360..360; LerpAngle deals with any remaining wrap.
				if (elevation < -360)
				{
					elevation += 360;
				}
				if (elevation > 360)
				{
					elevation -= 360;
				}
				// When the target is too low (elevation above -40), the arm eases toward the -40 limit
				// instead.
				if( elevation > -40)
				{
					recieveTurretXRotation = Mathf.LerpAngle(recieveTurretXRotation,-40,Time.deltaTime * lerpTurretSpeed);
				}
				
				// Outside the -40..-90 band, HomeTurretPosition also runs.
				if(elevation <= -40 && elevation >= -90)
				{
					recieveTurretXRotation = Mathf.LerpAngle(recieveTurretXRotation,elevation,Time.deltaTime * lerpTurretSpeed);
				}
				else
				{
					HomeTurretPosition();
				}

				// The base's yaw target is -90 minus the heading, e.g. a heading of 0 gives -90.
				recieveTurretZRotation = Mathf.LerpAngle(recieveTurretZRotation,-90-angle,Time.deltaTime * lerpTurretSpeed);

				turretBaseZ.transform.localEulerAngles  = new Vector3(turretBaseZ.transform.localEulerAngles.x,turretBaseZ.transform.localEulerAngles.y,recieveTurretZRotation);
				// The arm's y and z angles are forced to 0.
				turretArmX.transform.localEulerAngles = new Vector3 (recieveTurretXRotation, 0 , 0);
			}
		}
	}
	
	/// <summary>
	/// Draws the reticle whenever objectForHit refers to a live object, whether or not objectFound
	/// is set.
	/// </summary>
	private void OnGUI()
	{
		if(objectForHit)
		{
			DrawTargetLockon(objectForHit.transform, true);
		}
	}
	
	private void DrawTargetLockon(Transform aimtarget, bool locked  ) 
	{
		// Both life values come from the target's DynamicObject component.
		tempTargetMaxLife = (aimtarget.transform.GetComponent<DynamicObject>().tempObjectLife);
		
		tempTargetLife = (aimtarget.transform.GetComponent<DynamicObject>().objectLife);
		
		// The bar is 85 pixels wide at full life, e.g. life 30 of 60 gives 42.5.
		lifeSize = 85 * tempTargetLife / tempTargetMaxLife;
		
		
		
		if (CameraManagerGlobal.mainCamera)
		{
			Vector3 targetDir = (aimtarget.position - CameraManagerGlobal.mainCamera.transform.position).normalized;
		
			//  Vector3.Dot -- compares where you're looking and the direction of the target
			float directionComparer = Vector3.Dot(targetDir, CameraManagerGlobal.mainCamera.transform.forward);
			
				// A dot above 0.5 limits the reticle to targets within 60 degrees of the camera's
				// view direction, which also rules out targets behind it.
				if (directionComparer > .5f)
				{
			
				 	// Screen points have their origin at the bottom-left while GUI uses the
				 	// top-left, hence Screen.height - screenLoc.y below.
				 	Vector3 screenLoc = CameraManagerGlobal.mainCamera.WorldToScreenPoint(aimtarget.transform.position);
			
			
	        		float targetDistance = Vector3.Distance(transform.position, aimtarget.transform.position);
					if(locked) // if the camera and the target are clear,
					{
						if (TargetLockedTexture)
						{
							// Reticle centred on the target.
							GUI.DrawTexture(
							               new Rect(screenLoc.x - TargetLockedTexture.width / 2, 
							                         Screen.height - screenLoc.y - (TargetLockedTexture.height / 2), 
							                         TargetLockedTexture.width, 
							                         TargetLockedTexture.height
							                         ),
							               TargetLockedTexture
							               );
							// The life bar starts a third of the reticle width left of the target
							// and is 5 pixels tall; at zero life a zero-width bar is drawn
							// instead.
							if (lifeSize > 0)
				    		{
				    			GUI.DrawTexture(
				    		                new Rect(screenLoc.x - TargetLockedTexture.width / 3, 
				    		                         Screen.height - screenLoc.y - (TargetLockedTexture.height / 2), 
				    		                         lifeSize,
				    		                         5
				    		                         ),
				    		                TargetLifeTexture
				    		                );
							}
							else
							{
								GUI.DrawTexture(
				    		                new Rect(screenLoc.x - TargetLockedTexture.width / 3, 
				    		                         Screen.height - screenLoc.y - (TargetLockedTexture.height / 2), 
				    		                         0,
				    		                         8
				    		                         ),
				    		                TargetLifeTexture
				    		                );
								
							}
						}
					}
			
				}

		}
		
	}
	
	/// <summary>
	/// Base driving runs first; turret work runs only after SetGunTruck, and with no target the
	/// turret eases home each frame.
	/// </summary>
	public override void Move(UserInput _inputReader) 
	{
		base.Move(_inputReader);
		
		if(fireTruckInitialized)
		{	
			FireTruckController(_inputReader);
			
			MoveTurret();
		}
		
		if(objectFound == false && fireTruckInitialized)
		{
			HomeTurretPosition();
		}
	}
	
	/// <summary>
	/// Eases the arm's x and the base's z toward the angles captured in SetGunTruck at
	/// lerpTurretSpeed, keeping the base's other axes and zeroing the arm's.
	/// </summary>
	public void HomeTurretPosition()
	{
		float recieveTurretXRotation = turretArmX.transform.localEulerAngles.x;
		float recieveTurretZRotation = turretBaseZ.transform.localEulerAngles.z;
		
		recieveTurretXRotation = Mathf.LerpAngle(recieveTurretXRotation,initialPositionTurretArmX.x,Time.deltaTime * lerpTurretSpeed);
		recieveTurretZRotation = Mathf.LerpAngle (recieveTurretZRotation, initialPositionTurretBaseZ.z, Time.deltaTime * lerpTurretSpeed);
		
		
		turretArmX.transform.localEulerAngles = new Vector3(recieveTurretXRotation,0,0);
		turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x,turretBaseZ.transform.localEulerAngles.y,recieveTurretZRotation);
		homePosition = true;
	}
	
	/// <summary>
	/// Locks the first collider tagged DynamicObject that stays in a trigger while this component
	/// is enabled; later ones are ignored until the lock clears.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(this.enabled == true && other.tag == "DynamicObject")
		{
			if(objectFound == false)
			{
				objectFound = true;
				objectForHit = other.transform;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		// Only the locked object's exit clears objectFound; objectForHit keeps its value.
		if(this.enabled == true && objectForHit == other.collider.gameObject.transform)
		{
			objectFound = false;
		}
	}
	
}
