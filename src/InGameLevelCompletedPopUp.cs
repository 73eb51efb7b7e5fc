/*
 * Level-complete popup. Start fills the summary texts, and the buttons either replay the level or
 * move on through LevelController.
 */
using UnityEngine;

public class InGameLevelCompletedPopUp : GenericPopup {
	
	public override void Start ()
	{
		base.Start ();
		// The three summary objects are found by name, so they must be active when Start runs. The
		// level's formatted time is written into the object named ExperienceValueText.
		GameObject.Find("ExperienceValueText").GetComponent<TextMesh>().text = Singleton<LevelController>.Instance.GetTimeManager().GetFormatedTime(-1f).ToString();
		GameObject.Find("CoinsValueText").GetComponent<TextMesh>().text = LevelController.coinsLocal.ToString();
		GameObject.Find("TotalCoinsValueText").GetComponent<TextMesh>().text = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins().ToString();
	}

	public override void PerformClickActions (GameObject button)
	{
		
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.RestartButton_InGameLevelCompletedPopup.ToString()){
			// Restart first resets the current level to the pack, world and level from
			// GetOldLevelProperties, and only then loads the scene named by
			// GameStatus.currentLevel.
			Singleton<GameManager>.Instance.GetGameStatus().SetCurrentLevel(Singleton<LevelController>.Instance.GetOldLevelProperties().currentPack, Singleton<LevelController>.Instance.GetOldLevelProperties().currentWorld,		
			Singleton<LevelController>.Instance.GetOldLevelProperties().currentLevel);
			
			loader.LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
			ClosePopup();
			DisablePopup();
		}
		
		if(button.name == AllButtons.MenuButton_InGameLevelCompletedPopup.ToString()){
			// Although this button is named Menu, it advances through
			// LevelController.LoadNextGameScene.
			Singleton<LevelController>.Instance.LoadNextGameScene();
			ClosePopup();
			DisablePopup();
		}

	}
	
}
