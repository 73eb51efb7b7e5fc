/*
 * End-of-game popup. Restart reloads the scene named by GameStatus.currentLevel and Menu loads the
 * title screen, both with the default loading direction, and then the popup is disabled.
 */
using UnityEngine;

public class InGameGameCompletedPopUp : GenericPopup {
	
	public override void PerformClickActions (GameObject button)
	{
		
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.RestartButton_InGameGameCompletedPopup.ToString()){
			loader.LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
			DisablePopup();
		}
		
		if(button.name == AllButtons.MenuButton_InGameGameCompletedPopup.ToString()){
			loader.LoadNewScene(SceneNames.TitleScreen.ToString(), true, LoadingDirection.Default);
			DisablePopup();
		}

	}

}
