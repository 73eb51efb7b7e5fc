/*
 * Asks whether to leave the game. Yes calls ExitGame on the current Android activity through
 * UnityPlayer. No replays the menu's StartIntro animation and closes the popup.
 */
using UnityEngine;

public class ExitConfirmationPopup : GenericPopup {

	#region implemented abstract members of GenericPopup
	
	public override void PerformClickActions (GameObject button)
	{
		base.PerformClickActions (button);
		if (button.name == AllButtons.YesButton_ConfirmationPopup.ToString()){
			
			using(AndroidJavaClass plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject dialog = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					dialog.Call("ExitGame");
				}
			}
		}
		
		// This check is a separate if, so a button matching neither name does nothing beyond the
		// base handling.
		if (button.name == AllButtons.NoButton_ConfirmationPopup.ToString()){
			Debug.Log("START INTRO1");
			Singleton<MenuController>.Instance.StartAnimation(AnimTriggers.StartIntro);
			ClosePopup();
		}
		
	}
	
	#endregion
}
