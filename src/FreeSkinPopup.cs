/*
 * Skin tutorial popup. Start fetches the skins tutorial text split to fit storyText, and
 * EnablePopup types it out, so Start must run first. The close button calls ReturnFromTutorial on
 * the parent's Upgrades2Controller before the popup closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreeSkinPopup : GenericPopup {

	public TextMesh storyText;
    List<string> textList;
	
	public override void Start()
	{
		base.Start();
        textList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.skinsTutorial_id.ToString(), storyText);
    }

    public override void EnablePopup()
    {
        base.EnablePopup();
        storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
    }

	public override void PerformClickActions (GameObject button)
	{
		base.PerformClickActions (button);
		if(button.name == AllButtons.CloseButton_StoryPopup.ToString()){
			parent.GetComponent<Upgrades2Controller>().ReturnFromTutorial();
			ClosePopup();
		}
	}

}
