/*
 * Shown when a level runs out of time. Continuing costs 30 coins: with enough coins it deducts
 * them, saves and resumes the level, and with fewer it opens the shop popup instead. Restart
 * reloads the current level, and the menu button resets the time scale and loads the next game
 * scene.
 */
using UnityEngine;

public class OutOfTimePopup : GenericPopup {
	
	public TextMesh continueText;
	public TextMesh explainText;
	public TextMesh videoText;
	public TextMesh videoExplainText;

	private Color unavailableColor;
	public override void Start (){
		base.Start ();
		
		DebugMessages.Write(Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins());
		// With fewer than 30 coins the continue button is relabelled to point to the shop. The
		// same 30 appears in the continue branch, and the two values must stay equal.
		if(Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins() < 30){
			continueText.text = "商店";
			explainText.text = "你需要30金币才能继续游戏";
		}
		
		unavailableColor = new Color(1, 1, 1, 0.5f);
		
	}
	
	void OnAdWatched(int amount)
	{
	}
	
	public override void PerformClickActions (GameObject button)
	{
		
		base.PerformClickActions(button);
		
		// These buttons share their names with the level-completed popup's buttons.
		if(button.name == AllButtons.RestartButton_InGameLevelCompletedPopup.ToString()){
			loader.LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
			ClosePopup();
			DisablePopup();
		}
		
		if(button.name == AllButtons.MenuButton_InGameLevelCompletedPopup.ToString()){
			Time.timeScale = 1;
			Singleton<LevelController>.Instance.LoadNextGameScene();
			ClosePopup();
			DisablePopup();
		}
		
		if(button.name == AllButtons.WatchVideo_InGameLevelCompletedPopup.ToString()){
			
			WatchVideo();
		}
		
		if(button.name == AllButtons.ContinuetButton_InGameLevelCompletedPopup.ToString()){
			
			DebugMessages.Write(Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins());
			// The balance is checked again at click time, so coins gained after Start are counted
			// here.
			if(Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins() >= 30){
				Singleton<GameManager>.Instance.GetGameStatus().BuyWithCoins(30);
				// The level interface's coin total is updated and the status is saved before play
				// resumes.
				InGameInterfaceView.totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				Resume();
			}else{
				loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null );
                
                ClosePopup();
			}

		}
	}
	
	public void WatchVideo()
	{
	}
	
	
	void Resume() {
		
		Debug.Log("RESUME");
		// Before the popup is disabled and closed, parent is pointed at the in-game interface
		// object, and the level resumes from the time-out state.
		parent = Singleton<LevelController>.Instance.inGameInterfaceGo;
		Singleton<LevelController>.Instance.ResumeOutOfTime();
		DisablePopup();
		ClosePopup();
		
	}
	
	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}

}
