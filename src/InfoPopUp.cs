/*
 * Shows a message passed to SetText and closes when its close button is pressed.
 */
using UnityEngine;


public class InfoPopUp : GenericPopup {
	
	private TextMesh showMessage;

	public override void PerformClickActions (GameObject button)
	{
		
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.CloseBtn_Info_PopUp.ToString())
		{
			ClosePopup();
		}

	}

	public void SetText(string message){
		
		// The target is looked up by the name ShowText on every call, so that object must be
		// active when SetText runs.
		showMessage = GameObject.Find("ShowText").GetComponent<TextMesh>();
		showMessage.text = message;
	}

}
