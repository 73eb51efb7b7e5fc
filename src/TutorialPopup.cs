/*
 * Tutorial popup that loads the heli tutorial text when its object name contains Heli and the
 * transform tutorial text otherwise. It prints that text with the frame-based printer when enabled
 * and resumes the level when closed.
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



public class TutorialPopup : GenericPopup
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

		if(gameObject.name.Contains("Heli"))
		{
			textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.heliTutorial_id.ToString(), storyText);
		}
		else
		{
			textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.transformTutorial_id.ToString(), storyText);
		}
	}

	/// <summary>
	/// Enables the popup.
	/// </summary>
	public override void EnablePopup()
	{
		base.EnablePopup();

		// storyText must carry RetroPrinterScriptBasicUsingFrames, not the basic printer, or
		// GetComponent returns null here.
		storyText.gameObject.GetComponent<RetroPrinterScriptBasicUsingFrames>().StartWriteText(textList);
	}

	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if (button.name == AllButtons.CloseButton_StoryPopup.ToString()) 
		{
			ClosePopup();
			// Closing alone does not resume play, so ResumeWithScale is called on the level
			// controller after the close.
			LevelController.Instance.ResumeWithScale();
		}
	}

}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
