using UnityEngine;
using System.Collections;

/// <summary>
/// The plain truck, form 0 (CarType.Truck): the engine from its upgrade, its own damage points and
/// body colliders (those named "Truck"), and its engine sound, which follows the RPM.
/// </summary>
public class Truck : WheelCar
{
	SpecialSounds truckEngine = new SpecialSounds(SoundNames.Truck_EngineTruck, null);

	private bool truckInitialized;
	private IntitializeWheels initializeWheels;

	public override void Start()
	{
		base.Start();
		StartCoroutine(InitializeTruck());
	}

	/// <summary>
	/// Upgrade 0 uses speed index 0, upgrade 1 its colour (0..3), upgrade 2 colour + 4, as the drill
	/// does. A level starts in this form, so nothing switches to it first: the damage points and the
	/// engine sound are set here.
	/// </summary>
	private IEnumerator InitializeTruck()
	{
		gameStatus = GameManager.Instance.GetGameStatus();
		while (gameStatus == null)
		{
			yield return null;
			gameStatus = GameManager.Instance.GetGameStatus();
		}

		carUpgrade = gameStatus.GetCarUpgrade((int)CarType.Truck);

		float[] upgradeSpeed = { 100, 105, 110, 115, 120, 125, 130, 135 };
		int upgradeIndex = 0;
		if (carUpgrade.currentUpgrade == 1)
		{
			upgradeIndex = carUpgrade.currentColor;
		}
		if (carUpgrade.currentUpgrade == 2)
		{
			upgradeIndex = carUpgrade.currentColor + 4;
		}
		engine = new WheelCarProperties(150, 100, upgradeSpeed[upgradeIndex]);

		SetDamagePoint();
		GameManager.Instance.GetSoundManager().AddSpecialSound(truckEngine, true);
		truckInitialized = true;
	}

	private void OnEnable()
	{
		ShowDust(true);
	}

	/// <summary>
	/// The engine sound goes with the form; SetWheelsParent adds it again when the truck returns.
	/// </summary>
	private void OnDisable()
	{
		ShowDust(false);
		Destroy(truckEngine.audioSource);
	}

	private void ShowDust(bool show)
	{
		if (!truckInitialized)
		{
			return;
		}
		Wheel[] wheels = { wheelFL, wheelFR, wheelRL, wheelRR };
		foreach (Wheel wheel in wheels)
		{
			if (wheel.dustParticleSystem != null)
			{
				wheel.dustParticleSystem.gameObject.SetActive(show);
			}
		}
	}

	/// <summary>
	/// Volume rises up to 0.1 above the effects volume and pitch runs 0.8..1.2 with the RPM.
	/// </summary>
	public override void Move(UserInput input)
	{
		base.Move(input);

		if (engine != null && truckEngine.audioSource != null)
		{
			float fxVolume = GameManager.Instance.GetSoundManager().GetFxVolume();
			if (fxVolume > 0)
			{
				truckEngine.audioSource.volume = fxVolume + Mathf.Abs(0.1f / engine.maxRPM * engine.RPM);
				truckEngine.audioSource.pitch = 0.8f + Mathf.Abs(0.4f / engine.maxRPM * engine.RPM);
			}
		}
	}

	/// <summary>
	/// Only the damage points and body colliders whose names contain "Truck" stay active.
	/// </summary>
	public override void SetDamagePoint()
	{
		base.SetDamagePoint();

		Transform[] parents = { transform.FindChild("RayCastDamageDestination"), transform.FindChild("BodyCollider") };
		foreach (Transform parent in parents)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				parent.GetChild(i).gameObject.SetActive(parent.GetChild(i).name.Contains("Truck"));
			}
		}
		carRigidbody.centerOfMass = centerOfMass.localPosition;
	}

	/// <summary>
	/// The wheels go back under their parent at scale 1; upgrade 2 hides the wheels' "Heli" parts.
	/// </summary>
	public override void SetWheelsParent()
	{
		base.SetWheelsParent();

		initializeWheels = GetComponent<IntitializeWheels>();
		Transform[] wheels = { initializeWheels.wheelsFL, initializeWheels.wheelsFR, initializeWheels.wheelsRL, initializeWheels.wheelsRR };
		foreach (Transform wheel in wheels)
		{
			wheel.parent = initializeWheels.wheelsParent;
			wheel.localScale = new Vector3(1, 1, 1);
		}

		carUpgrade = GameManager.Instance.GetGameStatus().GetCarUpgrade((int)CarType.Truck);
		if (carUpgrade.currentUpgrade == 2)
		{
			for (int i = 0; i < initializeWheels.wheelsParent.childCount; i++)
			{
				for (int j = 0; j < initializeWheels.wheelsParent.GetChild(i).childCount; j++)
				{
					if (initializeWheels.wheelsParent.GetChild(i).GetChild(j).name.Contains("Heli"))
					{
						initializeWheels.wheelsParent.GetChild(i).GetChild(j).gameObject.SetActive(false);
					}
				}
			}
		}

		GameManager.Instance.GetSoundManager().AddSpecialSound(truckEngine, true);
	}

	/// <summary>
	/// The wheel colliders move back to the positions IntitializeWheels stored.
	/// </summary>
	public override void SetWheelsDrill()
	{
		base.SetWheelsDrill();

		initializeWheels = GetComponent<IntitializeWheels>();
		ITweenAnimation tween = GameManager.Instance.GetTweenAnimationManager();
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsFLCollider.gameObject, GenericCar.wheelFLPos.x, GenericCar.wheelFLPos.y, GenericCar.wheelFLPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true);
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsFRCollider.gameObject, GenericCar.wheelFRPos.x, GenericCar.wheelFRPos.y, GenericCar.wheelFRPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true);
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsRLCollider.gameObject, GenericCar.wheelRLPos.x, GenericCar.wheelRLPos.y, GenericCar.wheelRLPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true);
		tween.MakeTween(MoveTween.MoveTo, initializeWheels.wheelsRRCollider.gameObject, GenericCar.wheelRRPos.x, GenericCar.wheelRRPos.y, GenericCar.wheelRRPos.z, GenericCar.SpeedForTweenRoti, iTween.EaseType.linear, true);
	}
}
