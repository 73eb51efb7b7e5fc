/*
 * Popup asking the player to rate the game: Start fetches the message for storyText and
 * EnablePopup prints it. Rate opens a store page, then sets and saves the never-show-rate flag,
 * which the story popup reads to remove its rate button. Never sets the same flag without opening
 * a page, and later only closes.
 */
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



public class RatePopup : GenericPopup
{

	/**
	 * 
	 * 
	 * PUBLIC VARIABLES
	 * 
	 * 
	 * 
	 */
	public TextMesh storyText;

	/**
	 * 
	 * 
	 * PRIVATE VARIABLES
	 * 
	 * 
	 * 
	 */
	private List<string> textList = null;



	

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
		textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.ratepopupText_id.ToString(), storyText);
	}

	/// <summary>
	/// Enables the popup.
	/// </summary>
	public override void EnablePopup()
	{
		base.EnablePopup();

		storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
	}

	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if (button.name == AllButtons.RateButton_Upgrades.ToString()) 
		{
			// The game manager's store flag chooses which of the two store URIs is handed to the
			// platform to open.
			if(GameManager.Instance.amazon)
			{
				Application.OpenURL("amzn://apps/android?p=com.prisatra.trucksform");
			}
			else
			{
				Application.OpenURL("market://details?id=com.qualelix.trucksform");
			}
			// Written and saved at once rather than left for a later save. The never branch stores
			// the same value after closing, so the order does not change what is kept.
			GameManager.Instance.GetGameStatus().savedProperties.neveShowRate = true;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
			ClosePopup();
		}
		
		if (button.name == AllButtons.LaterButton_Upgrades.ToString()) 
		{
			ClosePopup();
		}
		
		if (button.name == AllButtons.NeverButton_Upgrades.ToString()) 
		{
			ClosePopup();
			GameManager.Instance.GetGameStatus().savedProperties.neveShowRate = true;
			GameManager.Instance.GetGameStatus().SaveGameStatus();
		}
	}

}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
