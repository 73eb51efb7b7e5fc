/*
 * Popup offering a skin purchase. Start fetches text lists from the text manager for the title,
 * the two description labels and the cancel label, and EnablePopup later starts each label's
 * printer on its list. Because the lists start as null, Start must run before EnablePopup. The
 * enter button asks the current Android activity to run its Pay method with an item code.
 * OnPurchased closes the popup and has the parent's upgrades controller change skins, while cancel
 * closes it and asks that controller to return to its previous view.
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




/**
 * 
 * 
 * CLASS
 * 
 * 
 * 
 */  
public class QuickSkinPopup : GenericPopup {

	
	
	
	/**
	 * 
	 * 
	 * PUBLIC VARIABLES
	 * 
	 * 
	 * 
	 */ 
	
	public TextMesh title;
	public TextMesh desc1Info;
	public TextMesh desc2Info;
	public TextMesh enterText;
	public TextMesh cancelText;
	
	
	/**
	 * 
	 * 
	 * PRIVATE VARIABLES
	 * 
	 * 
	 * 
	 */  
	private List<string> titleList = null;
	private List<string> desc1List = null;
	private List<string> desc2List = null;
	private List<string> enterList = null;
	private List<string> cancelList = null;
	
	
	
	
	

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
		base.Start ();
		titleList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.quicks_title.ToString(), title);
		desc1List = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.quicks_desc1.ToString(), desc1Info);
		desc2List = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.quicks_desc2.ToString(), desc2Info);
		// The cancel label takes the shared no_id text entry rather than a popup-specific one.
		cancelList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.no_id.ToString(), cancelText);
	}
	
	/// <summary>
	/// Enables the popup.
	/// </summary>
	public override void EnablePopup()
	{
		base.EnablePopup();
		
		title.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(titleList);
		desc1Info.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(desc1List);
		desc2Info.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(desc2List);
		cancelText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(cancelList);
	}
	
	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.Quick_EnterButton.ToString())
		{
			// Reaches the running Android activity through the Unity player class, and both Java
			// handles are disposed when the using blocks end.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// call method Pay with the item code
					jo.Call("Pay", new object[] { "TOOL10" });
				}
			}
		}
		else if(button.name == AllButtons.Quick_CancelButton.ToString())
		{
			ClosePopup();
			// The parent object must carry an Upgrades2Controller, or GetComponent returns null
			// and this call fails.
			parent.GetComponent<Upgrades2Controller>().ReturnView();
		}
		
	}
	public void OnPurchased(string paycode)
	{
		// the callback from the android java script.
		ClosePopup();
		// The paycode argument is not read here, so every call closes the popup and changes skins.
		// It relies on the same parent controller as cancel.
		parent.GetComponent<Upgrades2Controller>().ChangeSkins();
	}
	
	
}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
