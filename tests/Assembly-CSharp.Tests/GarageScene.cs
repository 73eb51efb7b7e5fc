using System;
using UnityEngine;
using Xunit;

// The host part of the garage scene (Garage_Small), of the credits scene and of the menus' prefabs
// (Resources MenuInterfaces/<menu>, Popups/<popup>): only the objects the menus' scripts look up.
// Scene objects: "MenuController", "RoundPlatform", "Logo_Trucksform_2", "Camera", "NavigationBar"
// (ExperienceText, CoinsText, TruckNameText, PathText) and "MenuTruck" (Body_Transformation00..03,
// Truck_Suspension_FL/FR/BL/BR). Other files of this partial class add their menus through
// PlaceGarageParts (scene objects, before the garage's scripts wake) and RegisterMenuPrefabs.
public abstract partial class GarageScene : Host
{
	static partial void PlaceGarageParts();
	static partial void RegisterMenuPrefabs();

	protected GarageScene()
	{
		Register();
	}

	// The garage's prefabs and its scene hook; level tests that end in the garage call it too.
	internal static void Register()
	{
		RegisterPrefabs();
		Application.sceneLoaded += PlaceScene;
	}

	protected static IInput Inputs { get { return GameManager.Instance.GetInputManager(); } }
	protected static GameStatus Status { get { return GameManager.Instance.GetGameStatus(); } }
	protected static MenuController Menus { get { return MenuController.Instance; } }

	// The record kept in PlayerPrefs, read anew.
	protected static SavedProperties Saved() { return new SaveManager().Load(); }

	// Boots the game as the program does, from a saved record (adjusted by change) that skips the
	// cinematic, and runs until the garage has opened menu and its view listens.
	protected static void BootIntoGarage(MenuInterfaces menu = MenuInterfaces.TitleScreen, Action<SavedProperties> change = null)
	{
		SaveManager save = new SaveManager();
		SavedProperties record = save.Load();
		record.showCinematic = false;
		if (change != null) change(record);
		save.Save(record);
		GameManager.firstRun = false;
		BootScene.Place().menuToLoad = menu;
		Assert.True(BootScene.RunToFirstScene(6000), "no first scene");
		MenuIsOpen(menu);
	}

	// Runs until the garage has opened menu, then lets its view start listening.
	protected static void MenuIsOpen(MenuInterfaces menu)
	{
		Until(() => Application.loadedLevelName == SceneNames.Garage_Small.ToString() && MenuController.Instance
			&& Menus.GetCurrentInterface() == menu && GameObject.Find(menu.ToString()), menu + " open");
		Frames(5);
	}

	// A touch on the active button of that name: down, then up.
	protected static void Click(string button)
	{
		GameObject go = GameObject.Find(button);
		if (go == null) throw new InvalidOperationException("no active button " + button);
		Inputs.TriggerButtonDownEvent(go);
		Inputs.TriggerButtonUpEvent(go);
	}

	protected static void Click(AllButtons button) { Click(button.ToString()); }

	// Runs until a popup's slide-in has ended and it listens to its buttons.
	protected static GameObject PopupIsOpen(PopupNames popup)
	{
		Until(() => GameObject.Find(popup.ToString()), popup + " open");
		PlayerLoop.Run(0.6f);
		return GameObject.Find(popup.ToString());
	}

	// A menu prefab: Resources MenuInterfaces/<menu>, with its Animator.
	protected static GameObject MenuPrefab(MenuInterfaces menu)
	{
		GameObject prefab = Prefab("MenuInterfaces/" + menu);
		prefab.AddComponent<Animator>();
		return prefab;
	}

	protected static GameObject PopupPrefab(PopupNames popup) { return Prefab("Popups/" + popup); }

	// A button: a collider on the "Buttons" layer, as the input manager's ray finds them.
	protected static GameObject Button(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.layer = LayerMask.NameToLayer("Buttons");
		go.AddComponent<BoxCollider>();
		return go;
	}

	protected static GameObject Button(GameObject parent, AllButtons name) { return Button(parent, name.ToString()); }

	protected static void Buttons(GameObject parent, params AllButtons[] names)
	{
		foreach (AllButtons name in names) Button(parent, name);
	}

	// A text: TextMesh, the MeshRenderer that measures it and the collider it is fitted to.
	protected static TextMesh Text(GameObject parent, string name, float width = 6f, float height = 2f)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
		TextMesh text = go.AddComponent<TextMesh>();
		text.characterSize = 0.1f;
		return text;
	}

	protected static TextMesh TextButton(GameObject parent, AllButtons name)
	{
		TextMesh text = Text(parent, name.ToString());
		text.gameObject.layer = LayerMask.NameToLayer("Buttons");
		return text;
	}

	protected static void Texts(GameObject parent, params string[] names)
	{
		foreach (string name in names) Text(parent, name);
	}

	protected static Animator Animated(GameObject parent, string name) { return Child<Animator>(parent, name); }

	static void PlaceScene(string scene)
	{
		if (scene == SceneNames.Garage_Small.ToString()) PlaceGarage();
		if (scene == SceneNames.Credits.ToString()) Child<CreditsScript>(null, "Credits");
	}

	static void PlaceGarage()
	{
		Animated(null, "RoundPlatform");
		Animated(null, "Logo_Trucksform_2");
		Child<Camera>(null, "Camera");
		GameObject bar = Child(null, "NavigationBar");
		Texts(bar, "ExperienceText", "CoinsText", "TruckNameText", "PathText");
		GameObject truck = Child(null, "MenuTruck");
		for (int i = 0; i < 4; i++) Animated(truck, "Body_Transformation0" + i);
		foreach (string wheel in new[] { "FL", "FR", "BL", "BR" }) Animated(truck, "Truck_Suspension_" + wheel);
		PlaceGarageParts();

		MenuController menus = Child<MenuController>(null, "MenuController");
		menus.navigationBar = bar;
		bar.AddComponent<NavigationBarScript>();
		menus.menuCarTransformManager = truck.AddComponent<MenuCarTransformManager>();
		menus.truckUpgradesCheck = truck.AddComponent<TruckUpgradesCheck>();
	}

	static void RegisterPrefabs()
	{
		GameObject title = MenuPrefab(MenuInterfaces.TitleScreen);
		title.AddComponent<TitleScreenController>();
		Buttons(title, AllButtons.PlayButton_TitleScreen, AllButtons.SettingsButton_TitleScreen,
			AllButtons.RewardButton_TitleScreen, AllButtons.BackButton_TitleScreen);

		GameObject settings = MenuPrefab(MenuInterfaces.Settings);
		SettingsController settingsController = settings.AddComponent<SettingsController>();
		GameObject page1 = Child(settings, "Page01"), page2 = Child(settings, "Page02");
		Child(settings, "BG");
		VolumeSlider(page1, "Music");
		VolumeSlider(page1, "Fx");
		Texts(page1, "MusicText", "FxText");
		TextButton(page1, AllButtons.NextLanguage_Settings);
		settingsController.qualityButtons = new[] { Button(page1, AllButtons.QL1).AddComponent<SpriteRenderer>(), Button(page1, AllButtons.QL2).AddComponent<SpriteRenderer>() };
		settingsController.lowTexture = Resources.Load<Sprite>("Settings/QualityOff");
		settingsController.highTexture = Resources.Load<Sprite>("Settings/QualityOn");
		Button(page2, AllButtons.Credits_Settings);
		settingsController.aboutusText = Text(page2, "AboutUsText").gameObject;
		Buttons(settings, AllButtons.NextPage_Settings, AllButtons.PreviousPage_Settings, AllButtons.BackButton_Menu);
		Text(settings, "BackButtonText");

		GameObject exit = PopupPrefab(PopupNames.ExitConfirmation_Popup);
		exit.AddComponent<ExitConfirmationPopup>();
		Buttons(exit, AllButtons.YesButton_ConfirmationPopup, AllButtons.NoButton_ConfirmationPopup);

		GameObject reward = PopupPrefab(PopupNames.Reward_PopUp);
		RewardPopUp rewardPopUp = reward.AddComponent<RewardPopUp>();
		rewardPopUp.yesterday = Text(reward, "YesterdayText");
		rewardPopUp.today = Text(reward, "TodayText");
		rewardPopUp.tomorrow = Text(reward, "TomorrowText");

		GameObject rate = PopupPrefab(PopupNames.Rate_Popup);
		RatePopup ratePopup = rate.AddComponent<RatePopup>();
		ratePopup.storyText = Text(rate, "RateText", 4f, 1f);
		ratePopup.storyText.gameObject.AddComponent<RetroPrinterScriptBasic>();
		Buttons(rate, AllButtons.RateButton_Upgrades, AllButtons.LaterButton_Upgrades, AllButtons.NeverButton_Upgrades);

		RegisterMenuPrefabs();
	}

	// A volume slider: its bar, and its knob (a button) that moves between local x -1 and 1.
	static void VolumeSlider(GameObject page, string name)
	{
		GameObject slider = Child(page, name);
		Child(slider, "Settings_SliderBar");
		slider.AddComponent<Slider>().knob = Button(slider, name + "Knob").transform;
	}
}
