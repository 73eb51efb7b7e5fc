/*
 * Offers the TOOL8 purchase from the Upgrades2 screen. Start prepares typewriter text lists for
 * the title, both descriptions and the cancel label, and EnablePopup starts printing them. Enter
 * calls Pay on the current Android activity and leaves the popup open. OnPurchased later closes it
 * and calls ChangeSelf on the parent's Upgrades2Controller, while Cancel closes it and returns the
 * parent to its view.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuickLevelPopup : GenericPopup {

	public TextMesh title;
	public TextMesh desc1Info;
	public TextMesh desc2Info;
	public TextMesh enterText;
    public TextMesh cancelText;
    List<string> titleList;
    List<string> desc1List;
    List<string> desc2List;
    List<string> enterList;
    List<string> cancelList;
	
	public override void Start()
	{
		base.Start();
        titleList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.quick_title.ToString(), title);
        desc1List = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.quick_desc1.ToString(), desc1Info);
        desc2List = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.quick_desc2.ToString(), desc2Info);
        // enterText gets no list here, so it keeps its scene text and is not typed out.
        cancelList = Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.no_id.ToString(), cancelText);
    }

    public override void EnablePopup()
    {
        base.EnablePopup();
        // Each of these text objects needs a RetroPrinterScriptBasic component. The lists must
        // already be filled by Start, or the printers receive null.
        title.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(titleList);
        desc1Info.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(desc1List);
        desc2Info.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(desc2List);
        cancelText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(cancelList);
    }

	public override void PerformClickActions (GameObject button)
	{
		base.PerformClickActions (button);
		//perform purchase
		if(button.name == AllButtons.Quick_EnterButton.ToString()){
			// Gets the current activity from UnityPlayer and asks it to Pay with code TOOL8. The
			// using blocks dispose both Java proxies afterwards.
			using(AndroidJavaClass plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject dialog = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					dialog.Call("Pay", "TOOL8");
				}
			}
		}else if(button.name == AllButtons.Quick_CancelButton.ToString()){
            // Cancel closes the popup and then asks the parent's Upgrades2Controller to restore
            // its view.
            ClosePopup();
			parent.GetComponent<Upgrades2Controller>().ReturnView();
		}
	}

    /// <summary>
    /// The paycode argument is not read. Any call closes the popup and has the parent's
    /// Upgrades2Controller run ChangeSelf.
    /// </summary>
    public void OnPurchased(string paycode)
    {
        ClosePopup();
        parent.GetComponent<Upgrades2Controller>().ChangeSelf();
    }

}
