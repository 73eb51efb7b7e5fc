using System.Collections.Generic;
using UnityEngine;
using Xunit;

// GameManager from the boot scene to its first scene, as examples/Boot runs it.
public class StartTests : Host
{
	[Fact]
	public void NewSaveGoesThroughVideoAndLogoToTheIntroCinematic()
	{
		Handheld.movies.Clear();
		BootScene.Place();
		Frames(300);
		// The video has played and the logo is up; without its animation event no scene opens.
		Assert.Single(Handheld.movies);
		LogoClosed logo = Object.FindObjectOfType<LogoClosed>();
		Assert.NotNull(logo);
		Assert.Equal("", Application.loadedLevelName);

		logo.TriggerLogoClosed();
		Frames(2);
		Assert.Equal(SceneNames.IntroCinematic.ToString(), Application.loadedLevelName);
		Assert.False(logo);
		SavedProperties saved = GameManager.Instance.GetGameStatus().savedProperties;
		Assert.False(saved.showCinematic);
		Assert.Equal(saved.quality, QualitySettings.GetQualityLevel());
		Assert.Equal((int)LanguageDetection.GetDeviceLanguage(), saved.language);
		Assert.Equal(LanguageDetection.GetDeviceLanguage(), TextManager.currentLanguage);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void SavedRecordWithoutCinematicOpensTheTitleScene()
	{
		// A first run, whose cleared cinematic flag the game saves later on.
		BootScene.Place();
		Assert.True(BootScene.RunToFirstScene(600));
		GameManager.Instance.GetGameStatus().SaveGameStatus();

		PlayerLoop.Reset();
		BootScene.Place();
		var events = new List<string>();
		Application.sceneLoaded = scene => {
			ILoader loader = GameManager.Instance.GetAssetLoader();
			loader.onMiddleTransitionReached += () => events.Add("middle " + Application.loadedLevelName);
			loader.onInterfaceWasLoaded += loaded => events.Add("loaded " + loaded);
		};
		Assert.True(BootScene.RunToFirstScene(600));
		Assert.Equal(SceneNames.Garage_Small.ToString(), Application.loadedLevelName);
		Assert.Equal(MenuInterfaces.TitleScreen, GameManager.Instance.GetInterfaceToLoad());

		// The loader reports the swap, then the scene's start a frame later.
		Frames(1);
		Assert.Equal(new[] { "middle Garage_Small" }, events);
		Frames(1);
		Assert.Equal(new[] { "middle Garage_Small", "loaded Garage_Small" }, events);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Video and logo are off by default: the chain goes straight on. A cloud save, which never answers
	// here, leaves the local save in use.
	[Theory]
	[InlineData(false, false, false)]
	[InlineData(true, true, true)]
	public void StartsWithoutVideoOrLogoAndWithTheCloudSave(bool video, bool logo, bool cloud)
	{
		GameManager manager = BootScene.Place();
		manager.showVideo = video;
		manager.showLogo = logo;
		manager.cloudSave = cloud;
		Assert.True(BootScene.RunToFirstScene(600));
		Assert.Equal(SceneNames.IntroCinematic.ToString(), Application.loadedLevelName);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void PopupOpensUnderItsNameSlidesInAndReportsItsOpenerOnClose()
	{
		Prefab("Popups/Info_PopUp").AddComponent<InfoPopUp>();
		BootScene.Place();
		Assert.True(BootScene.RunToFirstScene(600));
		ILoader loader = GameManager.Instance.GetAssetLoader();
		var closed = new List<GameObject>();
		loader.onPopupWasClosed += closed.Add;
		GameObject opener = new GameObject("Shop");

		loader.LoadPopup(PopupNames.Info_PopUp.ToString(), opener);
		GameObject popup = GameObject.Find("Info_PopUp");
		Assert.NotNull(popup.GetComponent<InfoPopUp>());
		PlayerLoop.Run(1f);
		Assert.Equal(CameraManagerGlobal.popupCamera.transform.position.y, popup.transform.position.y, 3);

		GameManager.Instance.GetInputManager().TriggerButtonUpEvent(new GameObject(AllButtons.CloseBtn_Info_PopUp.ToString()));
		PlayerLoop.Run(0.5f);
		Assert.False(popup);
		Assert.Equal(new[] { opener }, closed);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
