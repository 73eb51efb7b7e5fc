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
		storyText = FindPopupText();
		
		while (storyText == null)
		{
			storyText = FindPopupText();
			Debug.LogError("STORY Not Found");
			yield return null;
		}

		textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.popup_id.ToString(), storyText);
		storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
	}

	TextMesh FindPopupText()
	{
		GameObject textObject = GameObject.Find("PopupText");
		return textObject != null ? textObject.GetComponent<TextMesh>() : null;
	}
	
	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		print(button.name);
		
		if (button.name == AllButtons.CloseButton_StoryPopup.ToString()) 
		{
			ClosePopup();
		}
	}
}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
