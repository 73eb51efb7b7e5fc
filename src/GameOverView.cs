/*
 * Routes game-over button clicks after the base view handles them: restart reloads the current
 * level's scene, and the main-menu button loads the small garage scene.
 */
using UnityEngine;

public class GameOverView : GenericInterfaceView {
	#region methods
	
	public GameOverView(){}
	
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.RestartButton_GameOver.ToString())
		{
			Debug.Log("Instructions");
			correspondingController.LoadNewScene(GameStatus.currentLevel,true, LoadingDirection.Default);
		}
		
		if(button.name == AllButtons.MainMenuButton_GameOver.ToString())
		{
			Debug.Log("Instructions");
			// Stored before the load starts, so the chosen interface is already set when the
			// garage scene begins loading.
			Singleton<GameManager>.Instance.SetInterfaceToLoad(MenuInterfaces.TitleScreen);
			correspondingController.LoadNewScene(SceneNames.Garage_Small.ToString(),true, LoadingDirection.Default);
		}
		
	}
	#endregion
}
