/*
 * Shop popup for coin packs. A click on any button whose name contains pack goes to BuyItem.
 * BuyItem maps pack1 to pack4 onto purchase types 11 to 14 in ShopController's static field, plays
 * a button sound, closes this popup and loads the confirm popup with this object attached. The
 * close button instead reopens the level-failed continue popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/**
 * 
 * 
 * ENUMERATIONS
 * 
 * 
 * 
 */


public class ShopPopup : GenericPopup
{

	/**
	 * 
	 * 
	 * PRIVATE VARIABLES
	 * 
	 * 
	 * 
	 */
	private GameStatus gameStatus =  null;
	private static Dictionary<string, int>  cz = null;
	#region methods

	

	/**
	 * 
	 * 
	 * EXECUTION
	 * 
	 * 
	 * 
	 */
	
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start()
	{
		base.Start();
		gameStatus = GameManager.Instance.GetGameStatus();
	}
	
	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		// Uses Contains rather than equality, so every pack button reaches BuyItem. The close
		// check below is separate.
		if(button.name.Contains("pack"))
		{
			BuyItem(button.name);
		}

		if (button.name == AllButtons.CloseButton_ShopPopup.ToString()) 
		{
			ClosePopup();
			
			loader.LoadPopup(PopupNames.LevelFailedContinue_Popup.ToString(), null);
		}
	}


	void BuyProcessStarted()
	{
		GeneralFunctions.StartLoadingIndicator();
	}

	void BuyProcessCompleted()
	{
		GeneralFunctions.StopLoadingIndicator();
	}



	public void BuyItem(string buttonName)
	{
		// A name other than pack1 to pack4 leaves PurchaseType at its previous value, but the
		// confirm popup still opens.
		switch(buttonName)
		{
		case "pack1":
			ShopController.PurchaseType = 11;
			break;
		case "pack2":
			ShopController.PurchaseType = 12;
			break;
		case "pack3":
			ShopController.PurchaseType = 13;
			break;
		case "pack4":
			ShopController.PurchaseType = 14;
			break;
		}
		GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small, false);
		ClosePopup();

		// This game object is passed as the second argument, where the close path passes null.
		loader.LoadPopup(PopupNames.Confirm_Popup.ToString(), gameObject);

	}

	/// <summary>
	/// Destroys this instance.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
	}
	#endregion

}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
