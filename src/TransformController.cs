/*
 * Switches the car among up to four body objects, each a child named Body_Transformation0 plus its
 * index and carrying an Animator, in two phases. StartNewTransform plays ReverseTransform on the
 * body on screen and records the target index. Update waits for that animator to reach Idle, then
 * shows the target body, triggers StartTransform, plays a sound and raises the reverse-complete
 * event. Separately, Update raises the complete event once the current body's CarTransform state
 * has played past its full length. InitializeTransformController must be called first.
 */
using System;
using UnityEngine;

public class TransformController : MonoBehaviour
{
	private bool requestAnimChange;
	/// <summary>
	/// activeAnimator is the target body and oldAnimator is the body on screen. They differ only
	/// between StartNewTransform and the Update call that finishes the swap.
	/// </summary>
	private int activeAnimator;
	private int oldAnimator;
	private bool animationComplete;
	private bool transformControllerInitialized;
	private bool disableTransform;

	/// <summary>
	/// Indices 0 to 3 also index the four sound arrays, whose entries run truck, gun, drill, heli.
	/// </summary>
	public Animator[] possibleTransforms = new Animator[4];
	private float forwardSpeed = 1;
	private float reverseSpeed = 1;
	
	
	public static event CarAnimationReverseComplete onCarAnimationReverseComplete;
	public static event CarAnimationComplete onCarAnimationComplete;

	/// <summary>
	/// The in-level sounds play when the loaded scene name contains "Pack", and the menu variants
	/// play otherwise.
	/// </summary>
	private SoundNames[] soundTransform = new SoundNames[] 
	{
		SoundNames.Truck_Transformation_TruckIn,
		SoundNames.Truck_Transformation_GunIn,
		SoundNames.Truck_Transformation_DrillIn,
		SoundNames.Truck_Transformation_HeliIn
	};
	
	private SoundNames[] soundTransformReverse = new SoundNames[] 
	{
		SoundNames.Truck_Transformation_TruckOut,
		SoundNames.Truck_Transformation_GunOut,
		SoundNames.Truck_Transformation_DrillOut,
		SoundNames.Truck_Transformation_HeliOut
	};

	
	private SoundNames[] soundTransformMenu = new SoundNames[] 
	{
		SoundNames.Truck_MenuTransformation_TruckIn,
		SoundNames.Truck_MenuTransformation_GunIn,
		SoundNames.Truck_MenuTransformation_DrillIn,
		SoundNames.Truck_MenuTransformation_HeliIn
	};
	
	private SoundNames[] soundTransformReverseMenu = new SoundNames[] 
	{
		SoundNames.Truck_MenuTransformation_TruckOut,
		SoundNames.Truck_MenuTransformation_GunOut,
		SoundNames.Truck_MenuTransformation_DrillOut,
		SoundNames.Truck_MenuTransformation_HeliOut
	};

	private void TriggerCarAnimationReverseCompleteEvent(int currentTransform, int oldTransform)
	{
		if (onCarAnimationReverseComplete != null)
		{
			onCarAnimationReverseComplete(currentTransform, oldTransform);
		}
	}

	private void TriggerCarAnimationCompleteEvent(int currentTransform)
	{
		if (onCarAnimationComplete != null)
		{
			onCarAnimationComplete(currentTransform);
		}
	}


	/// <summary>
	/// Every body found other than the default is deactivated, and each such body sets
	/// needTransformation. If only the default body exists, the result is false, no trigger is set,
	/// and Update stays idle.
	/// </summary>
	public bool InitializeTransformController(int defaultTransform) // if we need transforamation or good wel be using only one transform animator/object
	{
		bool needTransformation = false; // if we need transforamation or good wel be using only one transform animator/object

		activeAnimator = defaultTransform;
		oldAnimator = activeAnimator;

		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < transform.childCount; j++) // find Body_Transformation0i inside of PLAYER
			{
				if (transform.GetChild(j).name == "Body_Transformation0" + i) 
				{
					possibleTransforms[i] = transform.GetChild(j).GetComponent<Animator>(); // get me animator and set to possibleTransforms[i]
					if (i != activeAnimator) // if we are not on first transform,  we disable all icludinng last transform on level end complete
					{
						needTransformation = true;
						possibleTransforms[i].gameObject.SetActive(false);
					}
				}
			}
		}

		if (needTransformation)
		{
			
			possibleTransforms[activeAnimator].SetTrigger("StartTransform");
			transformControllerInitialized = true;

		}

		return needTransformation; // return if we need transformation or we good wel going with only one transform animator/object
	}

	void Update()
	{
		if (transformControllerInitialized)
		{
			if (!animationComplete)
			{
				// The state name includes its layer prefix. A normalizedTime above 1 means the
				// clip has passed one full length. The animator is then disabled to hold the final
				// pose, and animationComplete makes the event fire once per transform.
				if (possibleTransforms[oldAnimator].GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CarTransform"))
				{
					if (possibleTransforms[oldAnimator].GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
					{
						TriggerCarAnimationCompleteEvent(oldAnimator);
						animationComplete = true;
						possibleTransforms[oldAnimator].enabled = false;

					}
				}

			}

			if (requestAnimChange)
			{
				// The swap waits until the old body has returned to Idle after ReverseTransform.
				// Clearing animationComplete lets the new body's completion be detected.
				if (possibleTransforms[oldAnimator].GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle"))
				{
					animationComplete = false;

					if (disableTransform)
					{
						possibleTransforms[oldAnimator].gameObject.SetActive(false);
					}
					// The event is raised with the new and old indices before oldAnimator is
					// overwritten.
					TriggerCarAnimationReverseCompleteEvent(activeAnimator, oldAnimator);

					oldAnimator = activeAnimator;
					ActivateNextTransform(activeAnimator);
					possibleTransforms[activeAnimator].SetTrigger("StartTransform");
					// Time.timeScale is copied into the speed only at the moment of triggering;
					// for example, 0.5 halves playback and stays so afterward.
					possibleTransforms[activeAnimator].speed = Time.timeScale;
					
					if (Application.loadedLevelName.Contains("Pack"))
					{
						Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(soundTransform[activeAnimator], false);
					}
					else
					{
						Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(soundTransformMenu[activeAnimator], false);						
					}
					
					// This value is 1-based, so index 2 is stored as 3.
					PlayerInputView.currentTransformTaste = activeAnimator+1; // for tutorials
					
					if(activeAnimator == 3) // if last transform enable suspension animation
					{
						
						GameObject.Find("Truck_Suspension_FL").GetComponent<Animator>().SetTrigger("StartSuspension");
						GameObject.Find("Truck_Suspension_FR").GetComponent<Animator>().SetTrigger("StartSuspension");
						GameObject.Find("Truck_Suspension_BL").GetComponent<Animator>().SetTrigger("StartSuspension");
						GameObject.Find("Truck_Suspension_BR").GetComponent<Animator>().SetTrigger("StartSuspension");

					}

					requestAnimChange = false;
				}
			}
		}
	}

	/// <summary>
	/// activeAnimator is reset to the body on screen, so a call made while a swap is pending
	/// reverses that body and keeps only the newest target. The animator, disabled after its last
	/// completion, is re-enabled here. With disable set, the old body is renamed with "_old" now
	/// and deactivated when the swap finishes.
	/// </summary>
	public void StartNewTransform(int carTransform, bool disable = false)
	{
		disableTransform = disable;
		// The body on screen is the old one while a switch is still pending.
		activeAnimator = oldAnimator;

		if (possibleTransforms[activeAnimator] == null)
		{
			Debug.LogError("You should initialize properly TransformController -> call InitializeTransformController");
		}
		
		possibleTransforms[activeAnimator].enabled = true;
		
		possibleTransforms[activeAnimator].SetTrigger("ReverseTransform");
		possibleTransforms[activeAnimator].speed = Time.timeScale;
		
		if (Application.loadedLevelName.Contains("Pack"))
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(soundTransformReverse[activeAnimator], false);
		}
		else
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(soundTransformReverseMenu[activeAnimator], false);
		}
		
		
		if(activeAnimator == 3) // if last transform enable suspension animation
		{
			

			GameObject.Find("Truck_Suspension_FL").GetComponent<Animator>().SetTrigger("ReverseSuspension");
			GameObject.Find("Truck_Suspension_FR").GetComponent<Animator>().SetTrigger("ReverseSuspension");
			GameObject.Find("Truck_Suspension_BL").GetComponent<Animator>().SetTrigger("ReverseSuspension");
			GameObject.Find("Truck_Suspension_BR").GetComponent<Animator>().SetTrigger("ReverseSuspension");
		}
		
		if (disableTransform)
		{

			possibleTransforms[activeAnimator].gameObject.name += "_old";
		}

		activeAnimator = carTransform;

		requestAnimChange = true;
	}

	private void ActivateNextTransform(int keyNumber)
	{


		if (keyNumber <= possibleTransforms.Length)
		{
			// The loop touches all four slots, so each one must hold an animator. Only the chosen
			// index stays active.
			for (int i = 0; i < possibleTransforms.Length; i++)
			{
				if (i == keyNumber)
				{
						possibleTransforms[i].gameObject.SetActive(true);
				}
				else
				{
					possibleTransforms[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
