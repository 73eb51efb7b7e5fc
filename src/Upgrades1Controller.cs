/*
 * Runs the vehicle-upgrade screen. Start shows the cover for the current transform, sets the
 * navigation bar title, starts the music loops and hides the gift once it has been bought. A
 * vehicle is chosen by the number in a button name or by stepping through indices 0 to 3. Both
 * paths start the transform, refresh the covers and subscribe EnableClick, which unsubscribes
 * itself when the car animation completes and turns interface clicks back on.
 */
using System;
using UnityEngine;

public class Upgrades1Controller : GenericMenuInterfaceController 
{


	public GameObject[] coverGo;
	public GameObject gift;
	GameObject upgradesPrefab;
	/// <summary>
	/// These three indices come from the numeric suffixes of clicked button names.
	/// </summary>
	internal int currentCar;
	internal int currentUpgrade;
	internal int currentColour;
	ITweenAnimation tween;
	bool firstAnimation;
	private UpgradesPrefabManager upgradesPrefabManager;

	public override void Start( ){

		base.Start();
		gameObject.AddComponent<Upgrades1View>();	
		
		Singleton<GameManager>.Instance.GetSoundManager( ).AddLoopSound( SoundNames.U1_Music, true, true );

		ActivateCover();
	
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameCarPreview_id, false);

		Singleton<GameManager>.Instance.GetSoundManager( ).AddLoopSound( SoundNames.TS_Music, true, true );

		if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.buyGift){
			gift.SetActive (false);
		}

	}

	private void ActivateCover(){
		// Activates only the cover whose index equals MenuCarTransformManager.currentTransform.
		for (int i = 0; i < coverGo.Length; i++)
		{
			if (i != MenuCarTransformManager.currentTransform)
			{
				coverGo[i].SetActive(false);
			}
			else
			{
				coverGo[i].SetActive(true);
			}
		}
	}


	public void MakeToMovePrefabUp(float y){

	}
	public void MakeToMovePrefabDown(float y){
   
	}

	public void TruckButtonClicked(string name){
	
		// The first click calls the down move with 100; every later click calls the up move with
		// 110.
		if (!firstAnimation){
			MakeToMovePrefabDown(100);
			firstAnimation = true;
		} else {
			MakeToMovePrefabUp(110);
		}

		// A name like "X_2" selects car 2. A suffix that is not a number gives 0, so the -1 check
		// below fires only for a literal "-1" suffix.
		int.TryParse(name.Split('_')[1], out currentCar);

		if (currentCar == -1) Debug.LogError("Redenumeste butonul de currentCar");

		MenuCarTransformManager.currentTransform = currentCar;
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
		
		ActivateCover();

		// One subscription per click; each animation-complete event removes one through
		// EnableClick.
		TransformController.onCarAnimationComplete += EnableClick;
	}
	
	public void TruckUpgradesCheck(string name, string parentName){
		
		// The upgrade index comes from the parent's name suffix and the colour index from the
		// button's own suffix.
		int.TryParse (parentName.Split('_')[1], out currentUpgrade);
		if (currentUpgrade == -1) Debug.LogError("Redenumeste butonul de currentUpgrade");

		int.TryParse (name.Split('_')[1], out  currentColour);

		if (currentColour == -1) Debug.LogError("Redenumeste butonul de currentCoulur");

		print("CurrentCar " + currentCar + " currentUpgrade  " + currentUpgrade + " currentColour " + currentColour);

	}
	
	private void MakeTransitionUp(){
		MakeToMovePrefabDown(100);
	}
	private void MakeTransitionDown(){
		Debug.Log("down");
	}
		
	/// <summary>
	/// Wraps within 0..3: 3 + 1 becomes 0 and 0 - 1 becomes 3.
	/// </summary>
	public void ChangeTruck(int direction){
		MenuCarTransformManager.currentTransform += direction;
		
		if (MenuCarTransformManager.currentTransform > 3){
			MenuCarTransformManager.currentTransform = 0;
		}
		
		if (MenuCarTransformManager.currentTransform < 0){
			MenuCarTransformManager.currentTransform = 3;
		}
		
		Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
		
		ActivateCover();

		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(true);
		TransformController.onCarAnimationComplete += EnableClick;

	}

	/// <summary>
	/// Removes itself first, so each subscription re-enables clicks only once.
	/// </summary>
	void EnableClick(int currentTransform)
	{
		TransformController.onCarAnimationComplete -= EnableClick;
		correspondingView.EnableGenericInterfaceClicks( );
	}
	public void ReturnView( )
	{		
		if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.buyGift){
			gift.SetActive (false);
		}
		

		correspondingView.EnableGenericInterfaceView();
		// Besides re-enabling the view, replays its "StartAnimation" trigger.
		correspondingView.gameObject.GetComponent<Animator>().SetTrigger("StartAnimation");
	}
}
