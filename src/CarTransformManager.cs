/*
 * Turns on-screen transform clicks into transform requests and takes only one request per
 * animation. Input is subscribed after each completed transform animation and unsubscribed as soon
 * as a transform begins. The coroutine first waits for the input and transform controllers before
 * it listens for animation completion.
 */
using System.Collections;
using UnityEngine;

public class CarTransformManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it; it holds the last requested index.
	/// </summary>
	public static int currentTransform;

	private IPlayerInput playerInputController;
	private TransformController transformController;
	private Keys currentKey = Keys.transformTruck;

	private void Start()
	{
		StartCoroutine(InitializeCarTransformManager());
	}

	IEnumerator InitializeCarTransformManager()
	{
		playerInputController = Singleton<LevelController>.Instance.GetPlayerInputController();
		while (playerInputController == null)
		{
			playerInputController = Singleton<LevelController>.Instance.GetPlayerInputController();
			yield return null;
		}
		
		transformController = Singleton<LevelController>.Instance.GetTransformController();
		while (transformController == null)
		{
			transformController = Singleton<LevelController>.Instance.GetTransformController();
			yield return null;
		}
		
		TransformController.onCarAnimationComplete += AnimationComplete;
	}
	
	/// <summary>
	/// Needs playerInputController to have been set by initialization. Each call adds another
	/// handler, and each Disable call removes one.
	/// </summary>
	public void EnableCarTransformManager()
	{
		playerInputController.onScreenControllClicked += ChangeCar;
	}
	
	public void DisableCarTransformManager()
	{
		playerInputController.onScreenControllClicked -= ChangeCar;
	}

	private void OnDestroy()
	{
		TransformController.onCarAnimationComplete -= AnimationComplete;
		if (playerInputController != null)
			DisableCarTransformManager();
	}

	void AnimationComplete(int currentTransform)
	{
		EnableCarTransformManager();
	}

	void ChangeCar(Keys key)
	{
		// Maps keys to indices: truck 0, gun 1, drill 2, helicopter 3. Any other key does nothing.
		if (key == Keys.transformTruck)
		{
			BeginTransform(0);
			currentTransform = 0;
		}
		if (key == Keys.transformDrill)
		{
			BeginTransform(2);
			currentTransform = 2;
		}
		if (key == Keys.transformGun)
		{
			BeginTransform(1); 
			currentTransform = 1;
		}
		if (key == Keys.Helicopter)
		{
			BeginTransform(3);
			currentTransform = 3;
		}
	}
	
	public void BeginTransform(int transformNumber)
	{
		// Unsubscribing here means further clicks are ignored until onCarAnimationComplete turns
		// input back on.
		transformController.StartNewTransform(transformNumber, false);
		DisableCarTransformManager();
	}
}
