/*
 * Adds four car behaviours to this object, keeps one of them enabled, and swaps the active one
 * when the transform controller reports that a reverse animation has finished. Start launches a
 * coroutine that creates the cars and registers the first with the level controller. It then waits
 * frame by frame for the transform controller and the two target children before it subscribes.
 * ChangeScript receives the new index, toggles the behaviours, notifies the level controller, and
 * shows at most one of the two target objects.
 */
using System.Collections;
using UnityEngine;

public class CarScriptsManager : MonoBehaviour
{
	TransformController transformController;
	/// <summary>
	/// Slot order is 0 Truck, 1 FireTruck, 2 Drill, 3 Chopper. Transform indices index straight
	/// into this array, so they must stay within 0 to 3.
	/// </summary>
	GenericCar[] carScripts = new GenericCar[4];
	int oldScript;

	protected Transform findTargetGun;
	protected Transform findTargetDrill;

	void Start()
	{
		StartCoroutine(InitializeCarScriptsManager());
	}

	IEnumerator InitializeCarScriptsManager()
	{
		carScripts[0] = gameObject.AddComponent<Truck>();
		carScripts[2] = gameObject.AddComponent<Drill>();
		carScripts[1] = gameObject.AddComponent<FireTruck>();
		carScripts[3] = gameObject.AddComponent<Chopper>();

		// Starts at 1 so that the Truck in slot 0 stays enabled as the starting car.
		for (int i = 1; i < carScripts.Length; i++)
		{
			carScripts[i].enabled = false;
		}
		oldScript = 0;
		Singleton<LevelController>.Instance.SetCurrentCar(carScripts[oldScript]);

		transformController = Singleton<LevelController>.Instance.GetTransformController();
		while (transformController == null)
		{
			transformController = Singleton<LevelController>.Instance.GetTransformController();
			yield return null;
		}

		findTargetGun = transform.FindChild("FindTargetGun");
		// Logs an error and retries every frame until the child appears; if it never appears, the
		// coroutine never ends.
		while (findTargetGun == null)
		{
			findTargetGun = transform.FindChild("FindTargetGun");
			Debug.LogError("findTargetGun Not Found");
			yield return null;
		}

		findTargetDrill = transform.FindChild("FindTargetDrill");
		while (findTargetDrill == null)
		{
			findTargetDrill = transform.FindChild("FindTargetDrill");
			Debug.LogError("findTargetDrill Not Found");
			yield return null;
		}

		findTargetDrill.gameObject.SetActive(false);
		findTargetGun.gameObject.SetActive(false);



		// Subscribing last means ChangeScript can only run once both target objects have been
		// found.
		TransformController.onCarAnimationReverseComplete += ChangeScript;
	}

	void OnDestroy()
	{
		TransformController.onCarAnimationReverseComplete -= ChangeScript;
	}

	void ChangeScript(int currentTransform, int oldTransform)
	{
		// If the new index equals the old one, the script is disabled and then re-enabled, so it
		// ends up enabled.
		carScripts[oldScript].enabled = false;
		carScripts[currentTransform].enabled = true;
		oldScript = currentTransform;

		Singleton<LevelController>.Instance.TriggerCarScriptChangedEvent(carScripts[currentTransform]);
		carScripts[currentTransform].SetDamagePoint();
		if (LevelController.carDead == false)
		{
			carScripts[currentTransform].SetWheelsParent();
			carScripts[currentTransform].SetWheelsDrill();
			carScripts[currentTransform].ChangeAnimation();
		}

		// Chooses by CarType values, so the right target shows only if those values match the
		// slots filled at start. Any other index leaves both targets as they were.
		if (currentTransform == (int)CarType.Drill)
		{
			findTargetDrill.gameObject.SetActive(true);
			findTargetGun.gameObject.SetActive(false);
		}
		if (currentTransform == (int)CarType.FireTruck)
		{
			findTargetDrill.gameObject.SetActive(false);
			findTargetGun.gameObject.SetActive(true);
		}
		if (currentTransform == (int)CarType.Chopper || currentTransform == (int)CarType.Truck)
		{
			findTargetDrill.gameObject.SetActive(false);
			findTargetGun.gameObject.SetActive(false);
		}
	}
}
