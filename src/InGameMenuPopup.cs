/*
 * Pause menu during a level. Menu loads the small garage scene and asks for the level-select
 * interface, Resume closes the popup, and Restart reloads the current level. Destroying the popup
 * resumes play with a counter.
 */
using UnityEngine;

public class InGameMenuPopup : GenericPopup {
	
	public override void PerformClickActions (GameObject button)
	{
		
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.MenuButton_InGameMenuPopup.ToString()){
            loader.LoadNewScene(SceneNames.Garage_Small.ToString(), true, LoadingDirection.Default);

			// Time.timeScale is global and survives scene loads, so it is reset to normal speed
			// before leaving the level.
			Time.timeScale = 1;
			Singleton<GameManager>.Instance.SetInterfaceToLoad(MenuInterfaces.LevelSelect);
			DisablePopup();
            
            Debug.Log("Menu Button");
			
		}
		
		if(button.name == AllButtons.ResumeButton_InGameMenuPopup.ToString()){
			DisablePopup();
			ClosePopup();
		}
		
		if(button.name == AllButtons.RestartButton_InGameMenuPopup.ToString()){
			loader.LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
			DisablePopup();
		}

	}
	
	/// <summary>
	/// Runs ResumeGameWithCounter before the base cleanup, so every path that goes through
	/// DestroyPopup resumes the level.
	/// </summary>
	public override void DestroyPopup ()
	{
		Singleton<LevelController>.Instance.ResumeGameWithCounter();
		base.DestroyPopup ();
	}
}
