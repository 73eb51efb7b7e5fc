/*
 * Declares the game's shared vocabulary: enums naming sounds, scenes, menus, popups, buttons, text
 * ids, languages and vehicle modes, delegate types for the game's events, and interfaces for
 * loading, menus, text, input, saving, sound, timing, tweening, video, logo and the car. Nothing
 * here runs; it fixes the signatures that other classes implement and call. Most interfaces pair
 * each event with a public Trigger method, so code holding only the interface can raise the event.
 * Data moves across interfaces through these types: IPlayerInput.GetInput returns a UserInput that
 * ICar.Move takes, and ICar reports back through FinishReached, CarIsDead and ObjectColected.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values are grouped by name prefix, but LS_RotatePanel and U1_Music sit near the end, away from
/// their groups. Each member's integer follows its position, so inserting one mid-list renumbers
/// every later member; adding at the end keeps existing numbers.
/// </summary>
public enum SoundNames
{
	TS_Music, TS_GUIFx, TS_CameraFly, TS_Gate, TS_Logo, TS_PopUpRewardIn,
	TS_PopUpRewardOut, Sett_GUIFx, Sett_CameraFly, Sett_LateralPopUpIn, Sett_LateralPopUpOut,
	Sett_ButtonSlider_Click, Sett_ButtonArrow_Click, Sett_ButtonBig_Click, U1_GUIFx,
	U1_CameraFly, U2_Music, U2_GUIFx, U2_CameraFly, U2_LateralPopUpIn, U2_LateralPopUpOut,
	U2_ButtonPlus_Click, U2_PopUp_UpgradesSkinsDetails, U2_SelectUpgrade, U2_SelectUpgradeLocked,
	U2_UpgradeConfirmation, U2_PowerUpConfirmation, U2_ButtonSmallCancel_Click, U2_ButtonSmallBuy_Click,
	Shop_GUIFx, Shop_CameraFly, Shop_Page, Shop_ButtonClick, Shop_ButtonClickLocked, Skins_CameraFly,
	Skins_LateralPopUpIn, Skins_LateralPopUpOut, Skins_SelectSkin, Skins_SkinConfirmation, LS_Music,
	LS_CameraFly, LS_Hologram1In, LS_Hologram1Out, LS_Hologram2In, LS_Hologram2Out, LS_Hologram3In,
	LS_Hologram3Out, LS_CylinderRotation, LS_HologramClick, MM_Ambiance, MM_PlatformUp, MM_PlatformDown,
	MM_PlatformSlide, Buttons_Back, Buttons_Square, Buttons_Small, Buttons_Big, Buttons_Arrow, LoSc_FadeIn,
	LoSc_FadeOut, PopUps_In, PopUps_Out, PopUps_Buttons, PopUps_Info, HUD_Fx, HUD_ButtonPause, HUD_ButtonTransform,
	InGame_MusicDesert, InGame_MusicVulcan, InGame_MusicForest, InGame_CarTeleport, Obstacle_StoneMultipleHit,
	Obstacle_MetalMultipleHit, Obstacle_WoodMultipleHit, Obstacle_StoneSimpleHit, Obstacle_MetalSimpleHit,
	Obstacle_WoodSimpleHit, Obstacle_Explosion01, Obstacle_Explosion02, Obstacle_Explosion03, Counter_Start,
	Collectables_Coin, Collectables_Life, Collectables_Time, Collect_Artefact, Collect_Experience,
	Truck_Transformation_TruckIn, Truck_Transformation_TruckOut, Truck_Transformation_GunIn, Truck_Transformation_GunOut,
	Truck_Transformation_HeliIn, Truck_Transformation_HeliOut, Truck_Transformation_DrillIn, Truck_Transformation_DrillOut,
	Truck_EngineTruck, Truck_EngineGun, Truck_EngineHeli, Truck_EngineDrill, Truck_GunShootIn, Truck_GunShootOut,
	Truck_GunShot01, Truck_GunShot02, Truck_GunShot03, Truck_Acceleration, Truck_Land, Truck_MinigunRotating,
	Truck_MinigunLoop, LS_RotatePanel, U1_Music, VO_Story1, VO_Story2, VO_Story3, VO_Story4,
	VO_Story5, VO_Story6, Cinematic_VO1, Cinematic_VO2, Cinematic_VO3, Cinematic_VO4, Cinematic_VO5,
	Cinematic_VO6, Cinematic_VO7, Cinematic_VO8, Cinematic_VO9, Truck_MenuTransformation_TruckIn, Truck_MenuTransformation_TruckOut,
	Truck_MenuTransformation_GunIn, Truck_MenuTransformation_GunOut, Truck_MenuTransformation_HeliIn, Truck_MenuTransformation_HeliOut,
	Truck_MenuTransformation_DrillIn, Truck_MenuTransformation_DrillOut, MusicCinematic
}
/// <summary>
/// LoadInterfaceInNewScene takes this enum, while ILoader.LoadNewScene takes a plain string, so a
/// scene loaded that way need not be listed here.
/// </summary>
public enum SceneNames
{
	IntroCinematic, TitleScreen, MainScene, EmptyScene, Level1, Garage_Small, TempMenu,
	Credits, Pack0_World0_Level0, Pack0_World0_Level1, Pack0_World1_Level0, Pack0_World1_Level1, 
	Pack0_World2_Level0, Pack0_World2_Level1
}
public enum ScaleType
{
	Horizontal, Vertical, Both
}
/// <summary>
/// Picks the tween kind for the MakeTween overload that takes customX, customY and customZ.
/// </summary>
public enum MoveTween
{
	MoveTo, ScaleTo, MoveFrom, ScaleFrom, RotateTo, RotateFrom, RotateBy
}
/// <summary>
/// Passed to ILoader's load methods and to ILoadingAnimation.StartInterfaceTransition. Default is
/// first, so it is the value 0 and the result of default(LoadingDirection).
/// </summary>
public enum LoadingDirection
{
	Default, LeftToRight, RightToLeft, BottomToTop, TopToBottom
}
/// <summary>
/// Carried by the LoadingDone delegate that ISave and ICloudSave raise. SUCCESS is 0, so an unset
/// value reads as success.
/// </summary>
public enum LoadMessages
{
	SUCCESS,
	ERROR
}
/// <summary>
/// Same two names as LoadMessages but a separate type; one cannot be passed where the other is
/// expected without a cast.
/// </summary>
public enum LanguageMessages
{
	SUCCESS, ERROR
}
public enum Upgrades
{
	Upgrade1, Upgrade2
}
/// <summary>
/// Null is first, so it is the default value. LoadMenu takes a member, and GetLastScene and
/// GetCurrentInterface return one.
/// </summary>
public enum MenuInterfaces
{
	Null, TitleScreen, Settings, Upgrades1, Upgrades2, LevelSelect, NavigationBar, Upgrades2_Menu, 
	Upgrades2_Preview, Skins, Shop, StartGame
}
/// <summary>
/// ILoader.LoadPopup takes the popup name as a string, not as this enum.
/// </summary>
public enum PopupNames
{
	ExitConfirmation_Popup, Settings_Popup, InGamePopup, InGameMenu_Popup, LevelCompleted_Popup, LevelFailed_Popup, 
	GameCompleted_Popup, LoadingPrefab, GameOver_Popup, Shop_Popup, StoryTelling_Popup, Reward_PopUp, Info_PopUp,
	StoryTelling_PopupLevel, FreeSkin_Popup, FreeUpgrade_Popup, LevelFailedContinue_Popup, Rate_Popup, 
	QuickLevel_Popup, QuickSkin_Popup, UnLockPackage_Popup, Confirm_Popup
}
/// <summary>
/// The key carried by IPlayerInput's pressed, released and clicked events.
/// </summary>
public enum Keys
{
	up, down, left, right, fire, transformTruck, transformGun, transformDrill, Helicopter
}
public enum TransformButtons
{
	TruckButton, GunButton, DrillButton, HelicopterButton
}
/// <summary>
/// Carried by the NextTransform delegate; members run 0 Truck to 3 Helicopter.
/// </summary>
public enum TransformMode
{
	Truck,
	Gun,
	Drill,
	Helicopter
}
/// <summary>
/// tutorial_none is 0 and therefore the default.
/// </summary>
public enum TutorialType
{
	tutorial_none,
	tutorial_run,
	tutorial_gun,
	tutorial_fire,
	tutorial_heli,
	tutorial_up,
	tutorial_drill
}
/// <summary>
/// IMultilanguage looks text up by string id, not by this enum. null_id is 0, the default. A few
/// ids, such as more_games_btn and quick_title, lack the _id suffix that most members have.
/// </summary>
public enum TextIds
{
	null_id, 
	play_id,
	reward_id,
	aaa_id,
	popup_id,
	time_id,
	buy_id,
	quick_id,

	pack1Story_id,
	pack2Story_id,
	pack3Story_id,
	pack4Story_id,
	pack5Story_id,
	pack1StoryPopup_id,
	pack2StoryPopup_id,
	pack3StoryPopup_id,
	pack4StoryPopup_id,
	pack5StoryPopup_id,
	gameCompleteStoryPopup_id,
	world_id,
	
	transformTutorial_id,
	upgradeTutorial_id,
	heliTutorial_id,
	skinsTutorial_id,

	ratepopupText_id,
	
	settings_id, 		loading_id, 	music_id, 			soundFx_id, 
	qualityLevel_id, 	backButton_id,

	/// <summary>
	/// These four equal the CarTransforms names plus "_id", so renaming a member in either enum
	/// breaks that match.
	/// </summary>
	Truck_id, 			Gun_id, 		Drill_id, 			Helicopter_id, 
	nameSelectLevel_id, nameCarPreview_id, nameUpgrades_id, nameSettings_id, nameShop_id,
	
	pack1Name_id, 		pack2Name_id, 	pack3Name_id, 		pack4Name_id, pack5Name_id,
	level_id, 			upgrades_id, 	next_id, 			skins_id, 	 cancel_id, 
	truckUpgrade01_id, truckUpgrade02_id, truckUpgrade11_id, truckUpgrade12_id,
	truckUpgrade21_id, truckUpgrade22_id, truckUpgrade31_id, truckUpgrade32_id,
	price_id, 			free_id, 		locked_id, 			coins_id,
	watchVideo_id, 		fbShare_id, 	fbLike_id, tweet_id, phase_id, skinName_id,
	
	purchaseSuccessful_id, purchaseCancelled_id, purchaseFailed_id,coinsReward_id,newMessage_id,
	
	pause_id, 			restart_id, 	resume_id, 			mainMenu_id, exit_id, areYouSure_id,
	
	no_id, 				yes_id,
	
	upgradeTutorialSmall_id, skinsTutorialSmall_id,
	levelCompleted_id, extraTime_id, totalCoins_id, levelFailed_id, outOfTime_id,
	
	continue_id, toContinue_id, for30Coins_id, 
	
	rate_id,
	never_id,
	later_id,
	more_games_btn,
	
	credits_id,

	quick_title,
	quick_desc1,
	quick_desc2,
	quicks_title,
	quicks_desc1,
	quicks_desc2,
	rech_id,
	unlockp_title,
	unlockp_desc1,
	unlockp_desc2,
	shop_title,
	
	level1_id

}
/// <summary>
/// SetCurrentLanguage takes one of these ten language codes.
/// </summary>
public enum SuportedLanguages
{
	EN, FR, ES, DE, IT, RU, JP, KR, CN, PT
	
}
/// <summary>
/// Ordinals follow declaration order, so inserting a button mid-list renumbers every later one.
/// </summary>
public enum AllButtons
{
	PlayButton_TitleScreen, SettingsButton_TitleScreen, RewardButton_TitleScreen, BackButton_TitleScreen,
	BackButton_Menu, ClearData, Credits_Settings, NextLanguage_Settings, NextPage_Settings, PreviousPage_Settings,
	UpgradeButton_Upgrades, NextButton_Upgrades, ShopButton_Upgrades, RateButton_Upgrades, LaterButton_Upgrades,
	NeverButton_Upgrades, NextCarButton_Upgrades, PreviousCarButton_Upgrades, Gift_Button,
	Normal_0_Trans_Button, Gun_1_Trans_Button, Drill_2_Trans_Button, Helicopter_3_Trans_Button,
	NextButton_Upgrades2, QuickButton_Upgrades2, Rech_Button_Upgrades2, SkinsButton_Upgrades2, UpgradesButton_Upgrades2,
	BuyButton_BG, CancelButton_BG, ShopNextPack, ShopPreviousPack, CloseButton_ShopPopup,
	Item_Power_Coin, Item_Power_RMB, Item_Repair_Coin, Item_Repair_RMB, Item_Time_Coin, Item_Time_RMB,
	NextWorldButton_LevelSelect, PreviousWorldButton_LevelSelect, QL1, QL2,
	AccelerationButton_InGameInterface, BrakeButton_InGameInterface, FrontButton_InGameInterface, BackButton_InGameInterface,
	FireButton_InGameInterface, MenuButton_InGameInterface, InGameItem1, InGameItem2, InGameItem3,
	GunButton, DrillButton, HelicopterButton,
	MenuButton_InGameMenuPopup, ResumeButton_InGameMenuPopup, RestartButton_InGameMenuPopup,
	ContinuetButton_InGameLevelCompletedPopup, MenuButton_InGameLevelCompletedPopup, RestartButton_InGameLevelCompletedPopup,
	WatchVideo_InGameLevelCompletedPopup, MenuButton_InGameGameCompletedPopup, RestartButton_InGameGameCompletedPopup,
	RestartButton_GameOver, MainMenuButton_GameOver, YesButton_ConfirmationPopup, NoButton_ConfirmationPopup,
	CloseButton_StoryPopup, CloseBtn_Info_PopUp, Confirm_EnterButton, Confirm_CancelButton,
	Quick_EnterButton, Quick_CancelButton, UnLock_EnterButton, UnLock_CancelButton
}
/// <summary>
/// The one member is the only interface name that LoadNewInterface and LoadInterfaceInNewScene can
/// receive.
/// </summary>
public enum GUIInterfaceNames
{
	GameOver
}
/// <summary>
/// Each name is set as a trigger on an Animator by its string, so it must match the trigger name
/// in the animation controller.
/// </summary>
public enum AnimTriggers
{
	StartIntro, StartIntroReverse, StartCar, StartReverseCylinder2, StartSelectedLevel, Play, ReverseAnimationShop
}
/// <summary>
/// Same order as TransformMode. Each name plus "_id" is a text id.
/// </summary>
public enum CarTransforms
{
	Truck, Gun, Drill, Helicopter
}
/// <summary>
/// The car script index in CarScriptsManager: 0 Truck, 1 FireTruck, 2 Drill, 3 Chopper.
/// </summary>
public enum CarType
{
	Truck, FireTruck, Drill, Chopper
}
/// <summary>
/// Carried by ObjectColected when ICar raises onObjectColected.
/// </summary>
public enum Colectables
{
	Coins, Life, Artefact, TimeBonus
}
public enum FadeTween
{
	FadeTo, FadeFrom
}
/// <summary>
/// Its single member selects the MakeTween overload that also takes a Color.
/// </summary>
public enum ColorTween
{
	ColorTo
}
/// <summary>
/// The parent is the same kind of GameObject that ILoader.LoadPopup receives.
/// </summary>
public delegate void PopupWasClosed(GameObject parent);
public delegate void InterfaceWasLoaded(string currentInterface);
public delegate void MenuInterfaceWasLoaded(string currentInterface);
/// <summary>
/// The parameter is named errorMessage but also carries LoadMessages.SUCCESS.
/// </summary>
public delegate void LoadingDone(LoadMessages errorMessage);
public delegate void ScreenTouch(Vector2 position);
/// <summary>
/// Unlike touch start and end, a move also carries a GameObject.
/// </summary>
public delegate void ScreenTouchMoved(Vector2 position, GameObject button);
public delegate void ScreenTouchEnded(Vector2 position);
public delegate void ScreenControllPressed(Keys key);
public delegate void ScreenControllReleased(Keys key);
public delegate void ScreenControllClicked(Keys key);


public delegate void MiddleTransitionReached();
public delegate void PositiveTransitionDone();
public delegate void NegativeTransitionDone();
public delegate void VideoComplete();
public delegate void LogoAnimationComplete();
public delegate void LifeChanged(float currentLife, bool up);
public delegate void ObjectColected(Colectables colectedObject);
public delegate void NextTransform(TransformMode transformMode);
public delegate void NextTutorial();
public delegate void CarIsDead();
public delegate void FinishReached();
/// <summary>
/// Transforms are passed as int here, not as TransformMode. The reverse callback carries both the
/// current and the old one.
/// </summary>
public delegate void CarAnimationComplete(int currentTransform);
public delegate void CarAnimationReverseComplete(int currentTransform, int oldTransform);
public delegate void ButtonDown(GameObject button);
public delegate void ButtonUp(GameObject button);
public delegate void ButtonPressed(GameObject button);
public delegate void ButtonHover(GameObject button);

/// <summary>
/// A loader switches content in three ways: replace an interface in the current scene, load a scene
/// by string name, or load a SceneNames scene together with an interface in it. Each takes an
/// autotransition flag and a LoadingDirection.
/// </summary>
public interface ILoader
{
	
	event MiddleTransitionReached onMiddleTransitionReached;
	event InterfaceWasLoaded onInterfaceWasLoaded;
	event PopupWasClosed onPopupWasClosed;
	
	void TriggerMiddleTransitionReachedEvent();
	
	void TriggerInterfaceWasLoadedEvent(string currentInterface);

	void TriggerPopupWasClosedEvent(GameObject parent);
	
	void LoadNewInterface(GUIInterfaceNames interfaceName, GameObject interfaceToDestroy, bool autotransition, LoadingDirection direction);

	void LoadNewScene(string sceneName, bool autotransition, LoadingDirection direction);

	void LoadInterfaceInNewScene(SceneNames sceneName, GUIInterfaceNames interfaceName, bool autotransition, LoadingDirection direction);
	void LoadPopup(string popupName, GameObject parent);
}
/// <summary>
/// The transition is driven by two calls: StartInterfaceTransition takes the direction, and
/// ContinueInterfaceTransition takes none. Completion is reported through the positive and negative
/// events.
/// </summary>
public interface ILoadingAnimation
{
	
	event PositiveTransitionDone onPositiveTransitionDone;
	event NegativeTransitionDone onNegativeTransitionDone;

	void TriggerPositiveTransitionDoneEvent();
	
	void TriggerNegativeTransitionDoneEvent();

	void StartInterfaceTransition(LoadingDirection direction);
	
	void ContinueInterfaceTransition();

}
/// <summary>
/// LoadMenu's wait defaults to 0. The last scene is read and written through its own getter and
/// setter, apart from the current interface.
/// </summary>
public interface IMenuController
{
	
	event MenuInterfaceWasLoaded onMenuInterfaceWasLoaded;

	void TriggerMenuInterfaceWasLoadedEvent(string currentInterface);

	void LoadMenu(MenuInterfaces menuInterface, GameObject interfaceToDestroy, float wait = 0f);
	MenuInterfaces GetLastScene();
	void SetLastScene(MenuInterfaces _lastInterface);
	
	MenuInterfaces GetCurrentInterface();
	void StartAnimation(AnimTriggers trigger);


}
/// <summary>
/// ReadXML loads "GameTextXML" unless given another name. GetText returns the string, the other
/// GetText methods write into a TextMesh, and the typewriter variant also returns a list of
/// strings.
/// </summary>
public interface IMultilanguage
{
	
	void SetCurrentLanguage(SuportedLanguages currentLang);

	void ReadXML(string xmlName = "GameTextXML");

	string GetText(string stringId);
	void GetTextWithoutFormating(string stringId, TextMesh mesh);
	void GetTextToMatchWidth(string stringId, TextMesh mesh, float width);
	void GetTextToMatchCollider(string stringId, TextMesh mesh);
	List<string> GetTextToMatchColliderTypeWriter(string stringId, TextMesh mesh);


}
/// <summary>
/// GetInput returns the UserInput that ICar.Move consumes.
/// </summary>
public interface IPlayerInput
{
	
	event ScreenControllPressed onScreenControllPressed;
	event ScreenControllReleased onScreenControllReleased;
	event ScreenControllClicked onScreenControllClicked;

	void TriggerScreenControllPressedEvent(Keys key);

	void TriggerScreenControllReleasedEvent(Keys key);
	void TriggerScreenControllClickedEvent(Keys key);
	
	UserInput GetInput();
}
/// <summary>
/// Load returns T directly, while the outcome is also reported through onLoadingDone as a
/// LoadMessages value.
/// </summary>
public interface ISave<T>
{
	
	event LoadingDone onLoadingDone;
	
	void TriggerLoadingDoneEvent(LoadMessages errorMessage);
	
	void Save(T dataToSave);
	
	T Load();

}
/// <summary>
/// Initialization takes the camera, the starting fx and music volumes and the AllSounds set.
/// AddLoopSound loops and fades in unless told otherwise, AddFxSound does not loop by default, and
/// AddSpecialSound takes a SpecialSounds value and loops by default.
/// </summary>
public interface ISound
{
	
	void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds);

	void SetMusicVolume(float adjustPercent);
	
	void SetFxVolume(float adjustPercent);
	
	float GetMusicVolume();
	
	float GetFxVolume();
	
	void ChangeFxState();
	
	void ChangeMusicState();
		
	void AddLoopSound(SoundNames sound, bool _fadeIn = true, bool loop = true);
	
	void AddFxSound(SoundNames _sound, bool loop = false);
	
	void AddSpecialSound(SpecialSounds sound, bool loop = true);
	
	void StopSoundsWithFade();
	
	void StopAllSounds();
	
	void StopFxSounds();
	void StopMusic();
	void StopSpecialSounds();
	
	void DestroyAllSounds();

}
public interface ITimeScale
{
	void SetTimeScale(float timeScale);
	
	void SetDefaultTimeScale();
}
/// <summary>
/// A counter set through StartTimer, PauseTimer, ResumeTimer, StopTimer and ResetTimer.
/// SetPositiveOrNegativeCounter defaults to true. GetFormatedTime takes an optional seconds value
/// that defaults to -1.
/// </summary>
public interface ITimer
{
	
	void SetPositiveOrNegativeCounter(bool positive = true);
	
	void UpdateTime(float value);
	
	void ResetTimer();
	
	void StartTimer(float time);
	
	void PauseTimer();
	
	void ResumeTimer();
	
	void StopTimer();
	
	float GetFloatTime();
	
	string GetFormatedTime(float timeInSeconds = - 1);
}
/// <summary>
/// The three MakeTween overloads are told apart by the enum type passed. The color overload takes
/// its ease as a string, while the other two take iTween.EaseType. Completion and update callbacks
/// are named by string, so renaming a target method breaks the link without a compile error. The
/// default completion name matches this interface's own OnCompleteTween.
/// </summary>
public interface ITweenAnimation
{
	void MakeTween(MoveTween tweenType, GameObject objToTween, float customX = 1, float customY = 1, float customZ = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "");

	void MakeTween(FadeTween tweenType, GameObject objToTween, float customAlpha = 1, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "");

	void MakeTween(Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "");
	
	void ValueTo(float from, float to, float time, string onupdate, GameObject onUpdateTarget, GameObject onCompleteTarget = null, string OnCompleteMethod = "OnCompleteTween");

	void ValueTo(Vector3 from, Vector3 to, float time, string onupdate, GameObject onUpdateTarget);
	
	void OnCompleteTween();
	
}
/// <summary>
/// Posts a message with a link and follows a user by name.
/// </summary>
public interface ITwitter 
{
	
	void PostMessage(string description, string link);
	void FollowUser(string userName);
	
}
/// <summary>
/// Same shape as ILogo: show, destroy, and one completion event with its trigger.
/// </summary>
public interface IVideo
{
	
	event VideoComplete onVideoComplete;
	
	void TriggerVideoCompleteEvent();
	
	void ShowVideo();
	
	void DestroyVideo();
}
public interface ILogo
{
	event LogoAnimationComplete onLogoAnimationComplete;
	void TriggerLogoAnimationCompleteEvent();

	void ShowLogo();
	void DestroyLogo();	
}
/// <summary>
/// Button events carry the GameObject hit, and screen events carry the touch position as a Vector2.
/// </summary>
public interface IInput
{
	event ButtonDown onButtonDown;
	event ButtonUp onButtonUp;
	event ButtonPressed onButtonPressed;
	event ButtonHover onButtonHover;
	event ScreenTouch onScreenTouch;
	event ScreenTouchMoved onScreenTouchMoved;
	event ScreenTouchEnded onScreenTouchEnded;

	void TriggerButtonDownEvent(GameObject button);
	void TriggerButtonUpEvent(GameObject button);
	void TriggerButtonPressedEvent(GameObject button);
	void TriggerButtonHoverEvent(GameObject button);
	void TriggerScreenTouchEvent(Vector2 position);
	void TriggerScreenMovedEvent(Vector2 position, GameObject button);
	void TriggerScreenTouchEndedEvent(Vector2 position);

	/// <summary>
	/// Touches are turned into button events by raycasting from this camera.
	/// </summary>
	void SetCamera(Camera camera);
}
/// <summary>
/// Move is called with the current UserInput. The car reports finishing, dying and collecting
/// through its three events, which have no Trigger methods here.
/// </summary>
public interface ICar
{
	event FinishReached onFinishReached;
	event CarIsDead onCarIsDead;
	event ObjectColected onObjectColected;

	void Move(UserInput input);
	void InitializePositionForColectables();
	/// <summary>
	/// A negative damage heals.
	/// </summary>
	void ApplyDamage(float damage);
}
/// <summary>
/// The event name differs from ISave's onLoadingDone, so one class can implement both interfaces
/// with two separate events of the same LoadingDone type.
/// </summary>
public interface ICloudSave<T>
{
	event LoadingDone onCloudLoadingDone;
}
public interface ILevelController
{
}
