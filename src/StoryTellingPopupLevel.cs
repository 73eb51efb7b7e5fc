using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 
 * 
 * ENUMERATIONS
 * 
 * 
 * 
 */

public class StoryTellingPopupLevel : GenericPopup
{
	/**
	 * 
	 * 
	 * PRIVATE VARIABLES
	 * 
	 * 
	 * 
	 */
	private TextMesh storyText;
	private List<string> textList;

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
		StartCoroutine(InitalizeText());
	}
	
	/// <summary>
	/// Initalizes the text.
	/// </summary>
	/// <returns>The text.</returns>
	IEnumerator InitalizeText()
	{
		storyText = GeneralFunctions.FindComponent<TextMesh>("PopupText");
		
		// Polls every frame until PopupText exists, logging an error on each frame it is missing.
		while (storyText == null)
		{
			storyText = GeneralFunctions.FindComponent<TextMesh>("PopupText");
			Debug.LogError("STORY Not Found");
			yield return null;
		}

		// The text is built only after the object is found, because the split takes the found
		// TextMesh.
		textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.popup_id.ToString(), storyText);
		storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
	}

	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		print(button.name);
		
		// Only the close button acts here; every clicked name is printed above.
		if (button.name == AllButtons.CloseButton_StoryPopup.ToString()) 
		{
			ClosePopup();
		}
	}
}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
