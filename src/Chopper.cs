/*
 * Turns the car into a helicopter. A coroutine started from Start waits for the game status, the
 * tween manager and the rotor objects, then picks forward thrust and lift from the chopper's
 * upgrade level and color. It then pushes the body upward and sets chopperInitialized. From then
 * on Move hands input to HelicopterController, which spins the rotors, sets drag, lift and gravity
 * from downward linecasts against the T4MObj layer, drives the body forward or back, and pitches
 * it once the levelling tween has called TweenDone. OnEnable and OnDisable repeat the takeoff or
 * restore ground physics, while SetWheelsParent and SetDamagePoint switch wheels, colliders and
 * damage targets to their helicopter variants.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Chopper : GenericCar
{
    /// <summary>
    /// Engine sound, registered with the sound manager in SetWheelsParent; its volume follows the
    /// fire input, and its audio source is destroyed in OnDisable.
    /// </summary>
    SpecialSounds heliEngine = new SpecialSounds(SoundNames.Truck_EngineHeli, null);
	UserInput inputReader;
	/// <summary>
	/// Length in world units of the downward linecast in CheckAltitude; lift is added only while
	/// terrain lies within this distance below.
	/// </summary>
	int maxAltitude;
	float maxTilt;
	float forceImpulse;
	float ascendingDragForce;
	float ascendingForce;
	float descendingDragForce;
	float ascendingStartForce;
    float speedLerp;

    /// <summary>
    /// Lookup tables indexed by upgrade level and color; see the index choice in InitializeChopper.
    /// </summary>
    float[] forceImpulseArray;
    float[] ascendingForceArray;

	/// <summary>
	/// Stays false until the coroutine finishes; Move and OnEnable do nothing helicopter-specific
	/// before then.
	/// </summary>
	bool chopperInitialized = false;
	GameObject heliBlades;
    GameObject heliBlades001;
    Transform rayCastDamageDestination1;
    float targetAngle;
    Vector3 newXangle;
    /// <summary>
    /// Signed coasting factor: set to plus or minus maxTilt while up or down is held, then decays
    /// toward zero when no direction is held.
    /// </summary>
    float valueForForce;
    Transform pctRef;
    IntitializeWheels initializeWheels;
    Transform collidersForCar;

	ITweenAnimation tween;

	/// <summary>
	/// Set by TweenDone and cleared in OnDisable; pitch is written only while this is true, so it
	/// does not fight the levelling rotate tween.
	/// </summary>
	bool activateClamp = false;
    GameObject dustParticle;

	public override void Start()
	{
		base.Start();
		StartCoroutine(InitializeChopper());
	}

	/// <summary>
	/// Each wait loop below retries once per frame and logs an error on every retry, with no limit,
	/// so setup stalls until the dependency appears.
	/// </summary>
	IEnumerator InitializeChopper()
	{
		gameStatus = GameManager.Instance.GetGameStatus();
		while(gameStatus == null)
		{
			Debug.LogError("gameStatus Not Found");
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}

		carUpgrade = gameStatus.GetCarUpgrade((int)CarType.Chopper);

        // Example: upgrade 0 keeps both indices 0, giving thrust 2000 and lift 2.5; upgrade 1 with
        // color 2 gives thrust 2200 and lift 2.5; upgrade 2 always uses lift 3.5. currentColor
        // must lie in 0 to 3 for the table lookup.
        int impulseForceIndex = 0;
        int ascendingForceIndex = 0;

        if (carUpgrade.currentUpgrade == 1)
        {
            impulseForceIndex = carUpgrade.currentColor;
          
        }

        if (carUpgrade.currentUpgrade == 2)
        {
            ascendingForceIndex = 3;
            impulseForceIndex = carUpgrade.currentColor;
         
        }
       
        initializeWheels = transform.GetComponent<IntitializeWheels>();
        forceImpulseArray = new float[] {2000.0f, 2100.0f, 2200.0f, 2300.0f};
        ascendingForceArray = new float[] {2.5f, 2.8f, 3.2f, 3.5f};               
        maxAltitude = 25;
        maxTilt = 0.3f;
        forceImpulse = forceImpulseArray [impulseForceIndex];
        ascendingForce = ascendingForceArray [ascendingForceIndex];
        ascendingDragForce = 5.0f;
        descendingDragForce = 2.0f;
        ascendingStartForce = 30000.0f;
        speedLerp = 40.0f;
        newXangle = transform.eulerAngles;

        // Seeds the coasting factor from current motion so an ongoing run carries over. For
        // example, carVelocity 10 times a velocity direction z of 0.8 gives 8, which is above 5,
        // so the factor is 0.3.
        if (WheelCar.carVelocity * carRigidbody.velocity.normalized.z > 5f)
        {
            valueForForce = 0.3f;
        }
        else if (WheelCar.carVelocity * carRigidbody.velocity.normalized.z < -5f)
        {
            valueForForce = -0.3f;
        }
        else
        {
            valueForForce = 0f;
        }

        pctRef = transform.FindChild("LookAt");
		while (pctRef == null)
        {
            pctRef = transform.FindChild("LookAt");
            Debug.LogError("LookAt Transform Not Found");
			yield return null;
        }
		tween = GameManager.Instance.GetTweenAnimationManager();
		while(tween == null)
		{
			tween = GameManager.Instance.GetTweenAnimationManager();
			Debug.LogError("tween Not Found");
			yield return null;
		}

        // Rotor objects depend on the upgrade level; levels 1 and 2 also have a second rotor,
        // which HelicopterController spins the opposite way.
        if (carUpgrade.currentUpgrade == 0)
        {
            heliBlades = GameObject.Find("Heli_BladesCenter");

            while (heliBlades == null)
            {
                heliBlades = GameObject.Find("Heli_BladesCenter");
                Debug.LogError("Blades Not Found");
                yield return null;
            }
        }
        if (carUpgrade.currentUpgrade == 1)
        {
            heliBlades = GameObject.Find("Heli_BladesCenter005");

            while (heliBlades == null)
            {
                heliBlades = GameObject.Find("Heli_BladesCenter005");
                Debug.LogError("Blades Not Found");
                yield return null;
            }

            heliBlades001 = GameObject.Find("Heli_BladesCenter006");

            while (heliBlades001 == null)
            {
                heliBlades001 = GameObject.Find("Heli_BladesCenter006");
                Debug.LogError("Blades Not Found");
                yield return null;
            }
        }

        if(carUpgrade.currentUpgrade == 2)
        {
           
            heliBlades = GameObject.Find("Heli_BladesCenter003");

            while (heliBlades == null)
            {
                heliBlades = GameObject.Find("Heli_BladesCenter003");
                Debug.LogError("Blades Not Found");
                yield return null;
            }

            heliBlades001 = GameObject.Find("Heli_BladesCenter004");

            while (heliBlades001 == null)
            {
                heliBlades001 = GameObject.Find("Heli_BladesCenter004");
                Debug.LogError("Blades Not Found");
                yield return null;
            }
        }
       
      

		// Tweens the rotation to zero, with TweenDone as the completion callback, which is what
		// enables pitch control.
		tween.MakeTween(MoveTween.RotateTo, gameObject, 0.0f, 0.0f, 0.0f, 1, iTween.EaseType.linear, false, "TweenDone", gameObject, 0.0f, string.Empty);

        // A one-off upward impulse of 30000 lifts the body off before any lift from input applies.
        carRigidbody.AddForce(Vector3.up * ascendingStartForce, ForceMode.Impulse);
        // Dust is spawned only when ground lies within 1.5 units below.
        if(CheckAltitudeForDust())
        {
            ActivateParticleSystemHelicopter();
        }
		chopperInitialized = true;
	}

    void ActivateParticleSystemHelicopter()
    { 
        Debug.Log("ASTA TRE PUS IN FUNCTIE DE ROTATIA MASINII");
        // Loads the prefab from Resources and places it at the body, pitched 90 degrees back from
        // the body's x rotation.
        dustParticle = Instantiate(Resources.Load("Particles/DustHelicopter")) as GameObject;
        dustParticle.transform.position = carRigidbody.transform.position;
        dustParticle.transform.eulerAngles = new Vector3(carRigidbody.transform.eulerAngles.x - 90, carRigidbody.transform.eulerAngles.y, carRigidbody.transform.eulerAngles.z);
    
        // Removes each dust after 5 s, also when a second spawn within that time replaces the field.
        Destroy(dustParticle, 5f);
    }

    void DestroyParticleSystemHelicopter()
    {
        Destroy(dustParticle);
    }

	void TweenDone()
	{
		activateClamp = true;
	}

	/// <summary>
	/// On the first enable the coroutine performs takeoff itself; this guard limits the repeated
	/// coasting seed, dust, levelling tween and impulse to later re-enables.
	/// </summary>
	void OnEnable()
	{
        if (chopperInitialized)
        {
            if (WheelCar.carVelocity * carRigidbody.velocity.normalized.z > 5f)
            {
                valueForForce = 0.3f;
            }
            else if (WheelCar.carVelocity * carRigidbody.velocity.normalized.z < -5f)
            {
                valueForForce = -0.3f;
            }
            else
            {
                valueForForce = 0f;
            }
            if (CheckAltitudeForDust())
            {             
                ActivateParticleSystemHelicopter();

            }
            
            tween.MakeTween(MoveTween.RotateTo, gameObject, 0.0f, 0.0f, 0.0f, 1, iTween.EaseType.linear, false, "TweenDone", gameObject, 0.0f, string.Empty);
            carRigidbody.AddForce(Vector3.up * ascendingStartForce, ForceMode.Impulse);
        }
	}

	/// <summary>
	/// Restores gravity and a 0.3 drag so the body falls normally once helicopter control stops,
	/// and clears activateClamp so the next enable waits for the tween again.
	/// </summary>
	void OnDisable()
	{
		Destroy (heliEngine.audioSource);
        if (chopperInitialized)
		{
			carRigidbody.useGravity = true;
			carRigidbody.drag = 0.3f;
			activateClamp = false;
		}
    }


    /// <summary>
    /// The three linecasts differ only in length: 1.5 units for dust, 2.5 for gravity and
    /// maxAltitude for lift. Each tests only the T4MObj layer, through the bit mask 1 shifted by
    /// that layer's index.
    /// </summary>
    bool CheckAltitudeForDust()
    {

        if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - (1.5f), transform.position.z), (1 << LayerMask.NameToLayer("T4MObj"))))
        {

            return true;
        }

        return false;
    
    }


    /// <summary>
    /// True when ground lies within 2.5 units; HelicopterController turns gravity off in that case
    /// and back on above it.
    /// </summary>
    bool CheckAltitudeDown()
    {

        if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - (2.5f), transform.position.z), (1 << LayerMask.NameToLayer("T4MObj"))))
        {

            return true;
        }

        return false;
    
    }

	bool CheckAltitude()
	{

        if (Physics.Linecast(transform.position, new Vector3(transform.position.x, transform.position.y - maxAltitude, transform.position.z), (1 << LayerMask.NameToLayer("T4MObj"))))
		{

            return true;
		}

		return false;
	}

    /// <summary>
    /// Under RayCastDamageDestination and BodyCollider, only children whose name contains
    /// "Helicopter" stay active, and every other child is disabled.
    /// </summary>
    public override void SetDamagePoint()
    {
        base.SetDamagePoint();

        rayCastDamageDestination1 = transform.FindChild("RayCastDamageDestination");

        for (int i = 0; i < rayCastDamageDestination1.childCount; i++)
        {
            if (rayCastDamageDestination1.GetChild(i).name.Contains("Helicopter"))
            {
                rayCastDamageDestination1.GetChild(i).transform.gameObject.SetActive(true);
            }
            else
            {
                rayCastDamageDestination1.GetChild(i).transform.gameObject.SetActive(false);
            }
        }

        collidersForCar = transform.FindChild("BodyCollider");

        for (int i = 0; i < collidersForCar.childCount; i++)
        {
            if (collidersForCar.GetChild(i).name.Contains("Helicopter"))
            {
                collidersForCar.GetChild(i).transform.gameObject.SetActive(true);
            }
            else
            {
                collidersForCar.GetChild(i).transform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Re-reads the upgrade here rather than relying on the coroutine, which may not have run yet.
    /// </summary>
    public override void SetWheelsParent()
    {
        base.SetWheelsParent();

        gameStatus = GameManager.Instance.GetGameStatus();
        carUpgrade = gameStatus.GetCarUpgrade((int)CarType.Chopper);

        initializeWheels = transform.GetComponent<IntitializeWheels>();

        // Mutes wheel dust by zeroing both start speed and emission rate on children named with
        // "Dust".
        for (int i = 0; i < initializeWheels.wheelsParent.childCount; i++)
        {
            if (initializeWheels.wheelsParent.GetChild(i).name.Contains("Dust"))
            {
                initializeWheels.wheelsParent.GetChild(i).GetComponent<ParticleSystem>().startSpeed = 0.0f;
                initializeWheels.wheelsParent.GetChild(i).GetComponent<ParticleSystem>().emissionRate = 0.0f;

            }
        }
        if (carUpgrade.currentUpgrade == 0)
        {
            initializeWheels.wheelsFL.parent = initializeWheels.wheelsFLParent0;
            initializeWheels.wheelsFR.parent = initializeWheels.wheelsFRParent0;
            initializeWheels.wheelsRL.parent = initializeWheels.wheelsRLParent0;
            initializeWheels.wheelsRR.parent = initializeWheels.wheelsRRParent0;
        }
        if (carUpgrade.currentUpgrade == 1)
        {
            initializeWheels.wheelsFL.parent = initializeWheels.wheelsFLParent1;
            initializeWheels.wheelsFR.parent = initializeWheels.wheelsFRParent1;
            initializeWheels.wheelsRL.parent = initializeWheels.wheelsRLParent1;
            initializeWheels.wheelsRR.parent = initializeWheels.wheelsRRParent1;
        }

        // Upgrade 2 also activates every grandchild of the wheel parent whose name contains "Heli"
        // before reparenting.
        if (carUpgrade.currentUpgrade == 2)
        {
            for (int i = 0; i < initializeWheels.wheelsParent.childCount; i++)
            {
                for (int j = 0; j < initializeWheels.wheelsParent.GetChild(i).childCount; j++)
                {
                    if (initializeWheels.wheelsParent.GetChild(i).GetChild(j).name.Contains("Heli"))
                    {
                    
                    initializeWheels.wheelsParent.GetChild(i).GetChild(j).gameObject.SetActive(true);
                    }
            }


            }
            initializeWheels.wheelsFL.parent = initializeWheels.wheelsFLParent2;
            initializeWheels.wheelsFR.parent = initializeWheels.wheelsFRParent2;
            initializeWheels.wheelsRL.parent = initializeWheels.wheelsRLParent2;
            initializeWheels.wheelsRR.parent = initializeWheels.wheelsRRParent2;
        }
        // Zeroing local position and rotation snaps each wheel onto its new parent's pose.
        initializeWheels.wheelsFL.localPosition = Vector3.zero;
        initializeWheels.wheelsFR.localPosition = Vector3.zero;
        initializeWheels.wheelsRL.localPosition = Vector3.zero;
        initializeWheels.wheelsRR.localPosition = Vector3.zero;

        initializeWheels.wheelsFL.localEulerAngles = Vector3.zero;
        initializeWheels.wheelsFR.localEulerAngles = Vector3.zero;
        initializeWheels.wheelsRL.localEulerAngles = Vector3.zero;
        initializeWheels.wheelsRR.localEulerAngles = Vector3.zero;

        GameManager.Instance.GetSoundManager().AddSpecialSound(heliEngine, true);
    }

    /// <summary>
    /// Tweens the four wheel colliders to positions stored on GenericCar; each tween also calls
    /// TweenDone when it finishes, which sets activateClamp.
    /// </summary>
    public override void SetWheelsDrill()
    {
        base.SetWheelsDrill();

        initializeWheels = transform.GetComponent<IntitializeWheels>();
        tween = GameManager.Instance.GetTweenAnimationManager();
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsFLCollider.gameObject, GenericCar.wheelFLPos.x, GenericCar.wheelFLPos.y, GenericCar.wheelFLPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true, "TweenDone", gameObject, 0.0f, string.Empty);
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsFRCollider.gameObject, GenericCar.wheelFRPos.x, GenericCar.wheelFRPos.y, GenericCar.wheelFRPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true, "TweenDone", gameObject, 0.0f, string.Empty);
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsRLCollider.gameObject, GenericCar.wheelRLPos.x, GenericCar.wheelRLPos.y, GenericCar.wheelRLPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true, "TweenDone", gameObject, 0.0f, string.Empty);
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsRRCollider.gameObject, GenericCar.wheelRRPos.x, GenericCar.wheelRRPos.y, GenericCar.wheelRRPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true, "TweenDone", gameObject, 0.0f, string.Empty);
    }

	/// <summary>
	/// Runs once per Move call after initialization. The fire input sets lift, drag and blade
	/// speed, up and down set thrust and pitch target, and the ground check at the end decides
	/// gravity.
	/// </summary>
	void HelicopterController(UserInput inputReader)
	{
		if(inputReader.fire)
		{

            if (heliEngine.audioSource != null)
            {
                float fxVolume = GameManager.Instance.GetSoundManager().GetFxVolume();
                if (fxVolume > 0) // daca volumul nu e 0
                {
                    // Engine volume sits 0.2 above the fx volume while firing and 0.2 below it
                    // otherwise; a muted fx volume leaves it unchanged.
                    heliEngine.audioSource.volume = fxVolume + 0.2f;
                }

            }
			// Rotors turn 40 degrees per call while firing and 10 otherwise, with the second rotor
			// turning the opposite way.
			heliBlades.transform.Rotate(Vector3.forward, 40.0f);
            if (carUpgrade.currentUpgrade > 0)
            {
                
                heliBlades001.transform.Rotate(-Vector3.forward, 40.0f);
            }
			// Lift is added only while terrain lies within maxAltitude. Higher up, drag stays at 5
			// but no lift is added, which caps the height.
			if(CheckAltitude())
			{
				carRigidbody.drag = ascendingDragForce;
				carRigidbody.AddForce(Vector3.up * ascendingForce, ForceMode.Acceleration);
			}
			else
			{
				carRigidbody.drag = ascendingDragForce;
			}
		}
		else
		{

            if (heliEngine.audioSource != null)
            {
                float fxVolume = GameManager.Instance.GetSoundManager().GetFxVolume();
                if (fxVolume > 0) // daca volumul nu e 0
                {
                    heliEngine.audioSource.volume = fxVolume - 0.2f;
                }
            }

			heliBlades.transform.Rotate(Vector3.forward, 10.0f); 
            if (carUpgrade.currentUpgrade > 0)
            {
                
                heliBlades001.transform.Rotate(-Vector3.forward, 10.0f);
            }
			// Without fire, gravity is switched on and drag drops to 2, so the body sinks; the
			// ground check below can still switch gravity back off.
			carRigidbody.useGravity = true;
			carRigidbody.drag = descendingDragForce;
		}
		
		if(inputReader.up)
		{
			// Thrust scales with the current drag. For example, while firing, drag 5 with thrust
			// 2000 gives 2000 times 0.3 times 5, or 3000, times speedRate. The reverse push omits
			// speedRate.
			carRigidbody.AddForce(Vector3.forward * forceImpulse * Mathf.Abs(maxTilt) * carRigidbody.drag * ItemManager.speedRate, ForceMode.Impulse);
			// Pitch target follows the direction of travel: moving fully along +z gives 25
			// degrees.
			targetAngle = carRigidbody.velocity.normalized.z * 25.0f;
			
			valueForForce = maxTilt;
		}
		else if(inputReader.down)
		{
			carRigidbody.AddForce(-Vector3.forward * forceImpulse * Mathf.Abs(maxTilt) * carRigidbody.drag, ForceMode.Impulse);
			targetAngle = carRigidbody.velocity.normalized.z * 25.0f;
			valueForForce = -maxTilt;
		}
		else
		{
			// Coasting decays the factor by deltaTime/4 per call, so 0.3 reaches zero after about
			// 1.2 seconds of game time, and the push fades with it.
			valueForForce = Mathf.MoveTowards(valueForForce, 0.0f, Time.deltaTime / 4.0f);
			carRigidbody.AddForce(Vector3.forward * forceImpulse * valueForForce * carRigidbody.drag, ForceMode.Impulse);
			targetAngle = 0.0f;
		}

		if(activateClamp)
		{
			// Pitch moves toward the target at 40 degrees per second, is clamped to plus or minus
			// 25, and y and z rotation are forced to zero.
			newXangle.x = Mathf.MoveTowardsAngle(newXangle.x, targetAngle, Time.deltaTime * speedLerp);
			newXangle = new Vector3(ClampAngle(newXangle.x, -25f, 25f), 0.0f, 0.0f);
			transform.eulerAngles = newXangle;
		}
        // Runs after the fire branch, so it overrides the gravity setting made there.
        if(!CheckAltitudeDown())
        {
            carRigidbody.useGravity = true;
        }
        else
        {
            carRigidbody.useGravity = false;
        }
		// Pinning x to 0 keeps the body in the y-z plane.
		transform.position = new Vector3(0, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Maps angles to a signed range near zero, clamps them, then maps back to 0 to 360. For
	/// example, 300 becomes -60, is clamped to -25 and is returned as 335; 350 becomes -10 and is
	/// returned as 350. Angles from 90 to 270 are not remapped, so 200 clamps straight to 25.
	/// </summary>
	float ClampAngle(float angle, float min, float max)
	{
		if (angle < 90 || angle > 270)
		{       
			if (angle > 180) angle -= 360;  
			if (max > 180) max -= 360;  
			if (min > 180) min -= 360;  
		}
		angle = Mathf.Clamp(angle, min, max);
		
		if (angle < 0) angle += 360;  
		return angle;
	}

	/// <summary>
	/// base.Move always runs first. While LevelController.stopCar is set, up, left and right are
	/// cleared on the shared input object and the controller is skipped for that call, so rotors,
	/// lift and gravity are left as they were.
	/// </summary>
	public override void Move(UserInput _inputReader)
	{
		base.Move(_inputReader);
		if(chopperInitialized)
		{
			if(LevelController.stopCar)
			{
				_inputReader.up = false;
				_inputReader.left = false;
				_inputReader.right = false;
			}
			else
			{
				HelicopterController(_inputReader);
			}
		}

	}
}
