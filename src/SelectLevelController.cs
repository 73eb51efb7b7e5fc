/*
 * Drives a three-stage level picker on a rotating platform: the player spins through packs, then
 * worlds, then opens one level and starts it. Input arrives from outside through
 * PerformButtonDownActions3D on press, ScreenTouchEvent while dragging and ReleaseTouch on
 * release; a horizontal drag or the arrow buttons call RotateLeft or RotateRight, which start a
 * tween whose completion calls TweenComplete. The step array records the current stage, and
 * currentPack, currentWorld and currentLevel hold 1-based positions that are reduced by one
 * whenever GameStatus.AllPacks is indexed. Update watches the RoundPlatform animator and, once
 * each stage's animation has finished, updates the navigation path, shows the arrows and the view,
 * or opens a story or rate popup. Setup runs in a coroutine that waits for the game managers
 * before reading the last playable level.
 */
using System;
using System.Collections;
using UnityEngine;
public class SelectLevelController : GenericMenuInterfaceController
{
	/// <summary>
	/// Names the three stages in the same order as the indices of step: 0 pack, 1 world, 2 level.
	/// </summary>
	public enum ActiveStep
	{
		pack,
		world,
		level
	}

	/// <summary>
	/// Zero-based pack index taken from an UnLock button's name; UnLockSelf passes it to GameStatus
	/// and ReturnView puts it back to 0.
	/// </summary>
	public int packId = 0;

	public GameObject arrow1;

	public GameObject arrow2;

	protected IInput inputManager;

	[HideInInspector]
	public SelectLevelView selectLevelView;

	/// <summary>
	/// Smallest horizontal drag, in gui-camera world units, that counts as a swipe; a smaller
	/// movement on a Pack_ button counts as a tap.
	/// </summary>
	private float offsetSlide = 0.1f;

	/// <summary>
	/// Rotation per pack step; five steps add up to 1.0, matching numberOfPacks.
	/// </summary>
	private float anglePack = 0.2f;

	/// <summary>
	/// Rotation per world step; three steps add up to about 1.0, matching numberOfWorlds.
	/// </summary>
	private float angleWorld = 0.33333334f;

	/// <summary>
	/// While showStory or showRate is true, EnableSelectLevelController leaves the view disabled so
	/// the popup stays in front.
	/// </summary>
	private bool showStory = false;

	private bool showRate = false;

	private GameObject platform1ToRotate;

	private GameObject platform2ToRotate;

	private GameObject popupToRotate;

	private Animator roundPlatformAnimator;

	private ITweenAnimation tween;

	private IMultilanguage textManager;

	private Camera activeCamera;

	private Vector3 mousePosition;

	private Vector3 mouseInitialPosition;

	/// <summary>
	/// Set by a press on a slidable object; ScreenTouchEvent only records positions while it is
	/// true, and ReleaseTouch clears it.
	/// </summary>
	private bool slidePressed = false;

	/// <summary>
	/// Marks that mouseInitialPosition already holds the first drag point of the current press.
	/// </summary>
	private bool firstPosition = false;

	/// <summary>
	/// Set on the first drag event and cleared once ReleaseTouch has acted on the drag.
	/// </summary>
	private bool isSlide = false;

	/// <summary>
	/// 1-based after setup; RotateLeft and RotateRight keep it in 1..numberOfPacks by wrapping.
	/// </summary>
	private int currentPack;

	/// <summary>
	/// 1-based after the world stage starts; wraps within 1..numberOfWorlds.
	/// </summary>
	private int currentWorld;

	private int currentLevel;

	private int numberOfWorlds;

	private int numberOfPacks;

	/// <summary>
	/// True after pressing a World_ or Pack object and false after pressing a Level_ object; a
	/// level is only opened on release while it is false.
	/// </summary>
	private bool isMoving;

	private bool isCurrentLevel = false;

	private bool viewIsEnabled = false;

	/// <summary>
	/// Guard flags for Update: each one makes its animator-state handler run once, and the other
	/// two handlers clear it.
	/// </summary>
	private bool packIsActive = false;

	private bool worldIsActive = false;

	private bool levelIsActive = false;

	/// <summary>
	/// Exactly one entry is set true by each assignment in this class, so only one stage is active
	/// at a time.
	/// </summary>
	internal bool[] step = new bool[3];

	/// <summary>
	/// The 1-based pack the player last played; entering that pack restores the saved world, any
	/// other pack starts at world 1.
	/// </summary>
	private int initialPack;

	private GameStatus gameStatus;

	private LevelSelectObjects levelSelectObjects;

	private Color initialColorPack = new Color(0f, 1f, 0.129f, 1f);

	private Color initialColorWorld = new Color(0f, 1f, 0.129f, 1f);

	private Color initialColorLevel = new Color(1f, 1f, 1f, 1f);

	private CurrentLevelProperties currentLevelPropetries;

	/// <summary>
	/// The SelectLevelView is added at runtime here, so it exists only after Start has run.
	/// </summary>
	public override void Start()
	{
		base.Start();
		Singleton<MenuController>.Instance.selectLevelController = base.GetComponent<SelectLevelController>();
		this.selectLevelView = base.gameObject.AddComponent<SelectLevelView>();
		this.numberOfWorlds = 3;
		this.numberOfPacks = 5;
		this.isCurrentLevel = false;
		this.isMoving = false;
		this.isSlide = false;
		this.firstPosition = false;
		this.slidePressed = false;		
		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameSelectLevel_id, true);
		// The rest of the setup waits on other managers, so it runs as a coroutine instead of
		// finishing inside Start.
		base.StartCoroutine(this.InitializeSelectLevelController());
	}

	/// <summary>
	/// Each manager getter is polled once per frame until it returns non-null, so the fields below
	/// are not used before they exist.
	/// </summary>
	private IEnumerator InitializeSelectLevelController()
	{
		this.tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
		while (this.tween == null)
		{
			this.tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
			yield return null;
		}
		this.inputManager = Singleton<GameManager>.Instance.GetInputManager();
		while (this.inputManager == null)
		{
			this.inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		this.textManager = Singleton<GameManager>.Instance.GetTextmanager();
		while (this.textManager == null)
		{
			this.textManager = Singleton<GameManager>.Instance.GetTextmanager();
			yield return null;
		}

		this.roundPlatformAnimator = GameObject.Find("RoundPlatform").GetComponent<Animator>();
		this.gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		this.currentLevelPropetries = this.gameStatus.DetermineLastPlayableLevel();
		Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound(SoundNames.LS_Music, true, true);
		this.levelSelectObjects = this.roundPlatformAnimator.gameObject.GetComponent<LevelSelectObjects>();
		this.levelSelectObjects.SetNames();
		// Without showPack the picker opens directly on the world stage of the saved pack;
		// otherwise it opens on the pack stage.
		if (!this.gameStatus.showPack)
		{
			this.platform2ToRotate = GameObject.Find("Cylinder2ToRotate");
			while (this.platform2ToRotate == null)
			{
				this.platform2ToRotate = GameObject.Find("Cylinder2ToRotate");
				yield return null;
			}
			this.step[0] = false;
			this.step[1] = true;
			this.step[2] = false;
			// The saved pack is 0-based here and is stored 1-based because the platform is turned
			// with RotateRight, which in the world stage only advances currentWorld.
			this.currentPack = this.currentLevelPropetries.currentPack + 1;
			this.initialPack = this.currentPack;
			this.currentWorld = this.currentLevelPropetries.currentWorld;
			this.currentLevel = this.currentLevelPropetries.currentLevel + 1;
			// CheckWorldStatus indexes AllPacks with currentPack - 1, so currentPack must already
			// be set.
			this.CheckWorldStatus();
			// RotateRight also increments currentWorld, turning the saved 0-based world into a
			// 1-based one: a saved world 2 turns the platform by 2 * angleWorld and leaves
			// currentWorld at 3.
			this.RotateRight(this.platform2ToRotate, this.currentWorld * this.angleWorld);
		}
		else
		{
			// Stored 0-based here; RotateRight below adds one. A saved pack 2 turns the platform
			// by 0.4, leaves currentPack at 3, and matches initialPack.
			this.currentPack = this.currentLevelPropetries.currentPack;
			this.initialPack = this.currentPack + 1;
			this.currentWorld = this.currentLevelPropetries.currentWorld;
			this.currentLevel = this.currentLevelPropetries.currentLevel + 1;
			this.CheckPackStatus();
			this.platform1ToRotate = GameObject.Find("Cylinder1ToRotate");
			while (this.platform1ToRotate == null)
			{
				this.platform1ToRotate = GameObject.Find("Cylinder1ToRotate");
				yield return null;
			}
			// The platform is reset to zero so the rotation below starts from a known angle.
			this.platform1ToRotate.transform.localEulerAngles = Vector3.zero;
			this.step[0] = true;
			this.step[1] = false;
			this.step[2] = false;
			this.RotateRight(this.platform1ToRotate, this.currentPack * this.anglePack);
		}

		// For the first pack the story flag is read from the first saved entry and cleared, so a
		// later pass through here sees false.
		if(this.currentLevelPropetries.currentPack == 0)
		{
			this.showStory = this.gameStatus.savedProperties.showStory[0];
			this.gameStatus.savedProperties.showStory[0] = false;
		}
		else
		{
			this.showStory = this.gameStatus.showStory;
		}

		// The rate popup is only offered when no story is pending, currentNumber is exactly 5 or
		// 25, and neveShowRate is false.
		if(!this.showStory)
		{
			if(this.gameStatus.savedProperties.currentNumber == 5 || this.gameStatus.savedProperties.currentNumber == 25)
			{
				if(!this.gameStatus.savedProperties.neveShowRate){
					Debug.Log("showRate is true");
					this.showRate = true;
				}
			}
		}
	}

	/// <summary>
	/// Clears both popup flags before the base class re-enables the view, so
	/// EnableSelectLevelController can show the view again.
	/// </summary>
	public override void EnableViewInterface(UnityEngine.Object parent)
	{
		showStory = false;
		showRate = false;
		this.gameStatus.showStory = showStory;
		base.EnableViewInterface(parent);
	}

	private void OnDisable()
	{
		this.DisableSelectLevelController();
	}

	/// <summary>
	/// Polls the animator each frame; a handler runs when its state has played past one full cycle
	/// (normalizedTime above 1) and its guard flag is still false.
	/// </summary>
	private void Update()
	{
		if (this.roundPlatformAnimator)
		{
			// End of the pack animation: path shows only the pack name, then the story popup takes
			// priority over the rate popup.
			if (this.roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Platform_Cylinder1") && this.roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !this.packIsActive)
			{
				this.packIsActive = true;
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(this.textManager.GetText("pack" + this.currentPack + "Name_id"));
				this.worldIsActive = false;
				this.levelIsActive = false;
				this.EnableSelectLevelController();

				if(this.showStory)
					Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.StoryTelling_Popup.ToString(), base.gameObject);
				else if(this.showRate){
					Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Rate_Popup.ToString(), base.gameObject);
				}
			}
			// End of the world animation: path becomes "pack / world N"; the rate popup opens here
			// only when no story is pending.
			if (this.roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Platform_CylinderNo2") && this.roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !this.worldIsActive)
			{
				this.worldIsActive = true;
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(this.textManager.GetText("pack" + this.currentPack + "Name_id") + " / " + this.textManager.GetText(TextIds.world_id.ToString()) + " " + this.currentWorld);
				this.packIsActive = false;
				this.levelIsActive = false;
				this.EnableSelectLevelController();

				if(this.showRate && !this.showStory)
				{
					Debug.Log("show rate");
					Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Rate_Popup.ToString(), base.gameObject);
				}

			}
			// End of the level popup animation: path gains "/ level N";
			// EnableSelectLevelController hides the arrows in this stage.
			if (this.roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Platform_CylinderNo2_PopUp") && this.roundPlatformAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && !this.levelIsActive)
			{
				this.worldIsActive = false;
				this.packIsActive = false;
				this.levelIsActive = true;
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(string.Concat(new object[]
				{
					this.textManager.GetText("pack" + this.currentPack + "Name_id"),
					" / ",
					this.textManager.GetText(TextIds.world_id.ToString()),
					" ",
					this.currentWorld,
					" / ",
					this.textManager.GetText(TextIds.level_id.ToString()),
					" ",
					this.currentLevel
				}));
				this.EnableSelectLevelController();
			}
		}
	}
	public void DisableSelectLevelController()
	{
		this.correspondingView.DisableGenericInterfaceView();
	}

	/// <summary>
	/// Arrows are hidden only while the level popup is active; the view itself stays disabled while
	/// a story or rate popup is pending.
	/// </summary>
	private void EnableSelectLevelController()
	{
		if (this.levelIsActive)
		{
			this.arrow1.SetActive(false);
			this.arrow2.SetActive(false);
		}
		else
		{
			this.arrow1.SetActive(true);
			this.arrow2.SetActive(true);
		}
		if (!showStory && !showRate) {
			this.correspondingView.EnableGenericInterfaceView ();
		}

	}

	private void ResetAll()
	{
		this.packIsActive = false;
		this.worldIsActive = false;
		this.levelIsActive = false;
	}

	/// <summary>
	/// Several name checks can match one button; each one only sets flags or starts its own action.
	/// </summary>
	public void PerformButtonDownActions3D(UnityEngine.Object button)
	{
		if (button.name.Contains("World_"))
		{
			this.slidePressed = true;
			this.isMoving = true;
		}
		if (button.name.Contains("Pack"))
		{
			this.slidePressed = true;
			this.isMoving = true;
		}
		if (button.name == "RoundProjection")
		{
			this.slidePressed = true;
		}
		if (button.name.Contains("Level_"))
		{
			this.slidePressed = true;
			this.isMoving = false;
			// "Level_4" gives currentLevel 4; the name must contain "Level_", so index 1 of the
			// split always exists, and int.TryParse writes 0 if that part is not a number.
			int.TryParse(button.name.Split(new char[]
			{
				'_'
			})[1], out this.currentLevel);
			if(this.currentLevel == -1)
				Debug.LogError("Redenumeste butonul de currentLevel");
		}
		if (button.name == "CurrentLevel")
		{
			this.isCurrentLevel = true;
		}
		if (button.name.Contains("UnLock"))
		{
			// Only the last character of the name is read and must be a digit: "UnLock3" gives
			// packId 2.
			this.packId = int.Parse(button.name.Substring(button.name.Length - 1, 1)) - 1;
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small, false);
			this.selectLevelView.DisableGenericInterfaceView();
			Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.UnLockPackage_Popup.ToString(), base.gameObject);
		}
		// Item1 and Item2 cost 400 coins and Item3 costs 600; each purchase adds 5 to its counter,
		// saves, and refreshes the item count and the navigation bar.
		if (button.name == "Item1")
		{
			if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal >= 400)
			{
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount += 5;
				this.gameStatus.ReceiveCoins(-400);
				this.selectLevelView.UpdateItemCount();
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			}
			else
			{
				ShopController.PurchaseType = 10;
				this.correspondingView.DisableGenericInterfaceView();
				Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Confirm_Popup.ToString(), base.gameObject);
			}
		}
		if (button.name == "Item2")
		{
			if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal >= 400)
			{
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount += 5;
				this.gameStatus.ReceiveCoins(-400);
				this.selectLevelView.UpdateItemCount();
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			}
			else
			{
				ShopController.PurchaseType = 10;
				this.correspondingView.DisableGenericInterfaceView();
				Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Confirm_Popup.ToString(), base.gameObject);
			}
		}
		if (button.name == "Item3")
		{
			if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal >= 600)
			{
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount += 5;
				this.gameStatus.ReceiveCoins(-600);
				this.selectLevelView.UpdateItemCount();
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			}
			else
			{
				ShopController.PurchaseType = 10;
				this.correspondingView.DisableGenericInterfaceView();
				Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Confirm_Popup.ToString(), base.gameObject);
			}
		}
	}

	/// <summary>
	/// Only the first position of a press is kept as the start; every later call overwrites
	/// mousePosition, so the last drag point is compared on release.
	/// </summary>
	public void ScreenTouchEvent(Vector2 position)
	{
		if (this.slidePressed)
		{
			this.isSlide = true;
			this.mousePosition = GeneralFunctions.ScreenToWorld(position, CameraManagerGlobal.guiCamera);
			if (!this.firstPosition)
			{
				this.mouseInitialPosition = this.mousePosition;
				this.firstPosition = true;
			}
		}
	}

	/// <summary>
	/// Runs only in the pack stage; InitialRotatePack then resets the platform to the first pack.
	/// </summary>
	public void ActivatePacks()
	{
		if (this.step[0])
		{
			this.GetPlatform1ToRotate();
			this.CheckPackStatus();
			base.StartCoroutine(this.InitialRotatePack());
		}
	}

	private void GetPlatform1ToRotate()
	{
		if (this.platform1ToRotate == null)
		{
			this.platform1ToRotate = GameObject.Find("Cylinder1ToRotate");
		}
	}

	private void GetPlatform2ToRotate()
	{
		if (this.platform2ToRotate == null)
		{
			this.platform2ToRotate = GameObject.Find("Cylinder2ToRotate");
		}
	}

	/// <summary>
	/// Clears the press state first, so the next press starts a new drag measurement.
	/// </summary>
	public void ReleaseTouch(UnityEngine.Object button)
	{
		this.slidePressed = false;
		this.firstPosition = false;
		this.EnableSelectLevelController();
		if (this.isSlide)
		{
			// Dragging left rotates right: starting at x 0.5, a release at 0.35 is below 0.4 and
			// moves one step forward.
			if (this.mousePosition.x < this.mouseInitialPosition.x - this.offsetSlide)
			{
				if (this.step[0])
				{
					this.GetPlatform1ToRotate();
					this.RotateRight(this.platform1ToRotate, this.anglePack);
				}
				if (this.step[1])
				{
					this.GetPlatform2ToRotate();
					this.RotateRight(this.platform2ToRotate, this.angleWorld);
				}
				this.isSlide = false;
			}
			if (this.mousePosition.x > this.mouseInitialPosition.x + this.offsetSlide)
			{
				if (this.step[0])
				{
					this.GetPlatform1ToRotate();
					this.RotateLeft(this.platform1ToRotate, this.anglePack);
				}
				if (this.step[1])
				{
					this.GetPlatform2ToRotate();
					this.RotateLeft(this.platform2ToRotate, this.angleWorld);
				}
				this.isSlide = false;
			}
			// A release within offsetSlide of the start on a Pack_ button is a tap that opens the
			// chosen pack's worlds.
			if (button.name.Contains("Pack_") && this.mousePosition.x < this.mouseInitialPosition.x + this.offsetSlide && this.mousePosition.x > this.mouseInitialPosition.x - this.offsetSlide)
			{
				if (this.step[0])
				{
					// A different pack starts at world 0, which InitialRotateWorld turns into
					// world 1.
					if (this.initialPack != this.currentPack)
					{
						this.currentWorld = 0;
					}
					else
					{
						this.currentWorld = this.currentLevelPropetries.currentWorld;
					}
					this.PackToWorldTransition();
					this.DisableSelectLevelController();
					// CheckWorldStatus runs after step switches to world stage but reads
					// currentPack, which the tap leaves unchanged.
					this.CheckWorldStatus();
					this.GetPlatform2ToRotate();
					base.StartCoroutine(this.InitialRotateWorld());
				}
				this.isSlide = false;
			}
		}
		if (this.step[1] && !this.isMoving && button.name.Contains("Level_"))
		{
			this.WorldToLevelTransition();
			this.DisableSelectLevelController();
		}
		// Starting a level needs both a press on CurrentLevel and the level stage.
		if (this.isCurrentLevel && this.step[2])
		{
			this.roundPlatformAnimator.SetTrigger(AnimTriggers.Play.ToString());
			this.DisableSelectLevelController();
			this.gameStatus.showPack = false;
			// The 1-based indices are turned into a 0-based scene name: pack 2, world 1, level 4
			// gives "Pack1_World0_Level3".
			GameStatus.currentLevel = "Pack" + (this.currentPack - 1) + "_World" + (this.currentWorld - 1) + "_Level" + (this.currentLevel - 1);
			// The release handler is removed from onButtonUp before the new scene loads, so no
			// further releases reach this picker.
			this.inputManager.onButtonUp -= new ButtonUp(this.ReleaseTouch);
			this.LoadNewScene("Pack" + (this.currentPack - 1) + "_World" + (this.currentWorld - 1) + "_Level" + (this.currentLevel - 1), true, LoadingDirection.Default);
			this.gameStatus.SetCurrentLevel(this.currentPack - 1, this.currentWorld - 1, this.currentLevel - 1);
		}
	}

	/// <summary>
	/// Waits until the world platform is found, zeroes it, then turns by currentWorld steps;
	/// RotateRight adds one, so a currentWorld of 0 ends on world 1.
	/// </summary>
	private IEnumerator InitialRotateWorld()
	{
		while (this.platform2ToRotate == null)
		{
			this.GetPlatform2ToRotate();
			yield return null;
		}
		this.platform2ToRotate.transform.localEulerAngles = Vector3.zero;
		this.RotateRight(this.platform2ToRotate, this.currentWorld * this.angleWorld);
		yield break;
	}

	/// <summary>
	/// Always lands on the first pack: currentPack is set to 0, the platform turns by 0, and
	/// RotateRight moves currentPack to 1.
	/// </summary>
	private IEnumerator InitialRotatePack()
	{
		while (this.platform1ToRotate == null)
		{
			this.GetPlatform1ToRotate();
			yield return null;
		}
		this.platform1ToRotate.transform.localEulerAngles = Vector3.zero;
		this.currentPack = 0;
		this.gameStatus.showPack = true;
		this.RotateRight(this.platform1ToRotate, this.currentPack * this.anglePack);
		yield break;
	}

	/// <summary>
	/// Arrow buttons: the previous button behaves like a rightward drag and the next button like a
	/// leftward drag.
	/// </summary>
	public void RotateSlides(string button)
	{
		if (button == "PreviousWorldButton_LevelSelect")
		{
			if (this.step[0])
			{
				this.GetPlatform1ToRotate();
				this.RotateLeft(this.platform1ToRotate, this.anglePack);
			}
			if (this.step[1])
			{
				this.GetPlatform2ToRotate();
				this.RotateLeft(this.platform2ToRotate, this.angleWorld);
			}
		}
		if (button == "NextWorldButton_LevelSelect")
		{
			if (this.step[0])
			{
				this.GetPlatform1ToRotate();
				this.RotateRight(this.platform1ToRotate, this.anglePack);
			}
			if (this.step[1])
			{
				this.GetPlatform2ToRotate();
				this.RotateRight(this.platform2ToRotate, this.angleWorld);
			}
		}
	}

	/// <summary>
	/// Starts a 0.3 second linear tween that calls TweenComplete on this object when done; the
	/// index and visible objects change immediately, before the tween finishes.
	/// </summary>
	public void RotateLeft(GameObject objectToRotate, float angle)
	{
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.LS_RotatePanel, false);
		this.DisableSelectLevelController();
		this.tween.MakeTween(MoveTween.RotateBy, objectToRotate, 0f, -angle, 0f, 0.3f, iTween.EaseType.linear, false, "TweenComplete", base.gameObject, 0f, string.Empty);
		if (this.step[1])
		{
			this.currentWorld--;
			if (this.currentWorld < 1)
			{
				this.currentWorld = this.numberOfWorlds;
			}
			// For one step the argument is -1, so the slot just left stays visible with the new
			// one while the tween runs.
			this.ActivateWorldObjects(-(int)(angle / this.angleWorld));
		}
		else if (this.step[0])
		{
			this.currentPack--;
			if (this.currentPack < 1)
			{
				this.currentPack = this.numberOfPacks;
			}
			this.ActivatePackObjects(-(int)(angle / this.anglePack));
		}
	}

	/// <summary>
	/// Order matters: CheckPackStatus recolours from the new lock state but never re-enables a
	/// collider, so EnablePackCollider must follow it; TweenComplete then refreshes the path and
	/// visible packs.
	/// </summary>
	public void UnLockSelf()
	{
		Singleton<GameManager>.Instance.GetGameStatus().UnLockCurrentPackage(this.packId);
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.LS_RotatePanel, false);
		this.DisableSelectLevelController();
		this.CheckPackStatus();
		this.EnablePackCollider(packId);
		this.TweenComplete();
		this.ReturnView();
	}

	/// <summary>
	/// Any exception thrown while playing the rotate sound is caught and ignored, so the tween and
	/// index update still run.
	/// </summary>
	public void RotateRight(GameObject objectToRotate, float angle)
	{
		try
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.LS_RotatePanel, false);
		}
		catch {}
		this.DisableSelectLevelController();
		this.tween.MakeTween(MoveTween.RotateBy, objectToRotate, 0f, angle, 0f, 0.3f, iTween.EaseType.linear, false, "TweenComplete", base.gameObject, 0f, string.Empty);
		if (this.step[1])
		{
			this.currentWorld++;
			if (this.currentWorld > this.numberOfWorlds)
			{
				this.currentWorld = 1;
			}
			// A turn of n steps passes n here, so the previous slot stays visible during the
			// tween; setup passes larger n for its multi-step turns.
			this.ActivateWorldObjects((int)(angle / this.angleWorld));
		}
		// Both stage checks are separate ifs, so a multi-step turn only changes the index of the
		// current stage.
		if (this.step[0])
		{
			this.currentPack++;
			if (this.currentPack > this.numberOfPacks)
			{
				this.currentPack = 1;
			}
			this.ActivatePackObjects((int)(angle / this.anglePack));
		}
	}

	/// <summary>
	/// The reverse animation trigger is only set when the picker was entered through the pack
	/// stage.
	/// </summary>
	public void PackToWorldTransition()
	{
		if (this.gameStatus.showPack)
		{
			this.roundPlatformAnimator.SetTrigger(AnimTriggers.StartReverseCylinder2.ToString());
		}
		this.MakeTransition();
	}

	private void MakeTransition()
	{
		this.GetPlatform2ToRotate();
		this.step[0] = false;
		this.step[1] = true;
		this.step[2] = false;
		this.slidePressed = false;
	}

	public void WorldToLevelTransition()
	{
		this.roundPlatformAnimator.SetTrigger(AnimTriggers.StartSelectedLevel.ToString());
		base.StartCoroutine("MakeTransition2");
	}

	/// <summary>
	/// Waits for the level popup object, fills its number, time and coins texts for the chosen
	/// level, then switches to the level stage.
	/// </summary>
	private IEnumerator MakeTransition2()
	{
		this.popupToRotate = GameObject.Find("PopUpToRotate");
		while (this.popupToRotate == null)
		{
			this.popupToRotate = GameObject.Find("PopUpToRotate");
			yield return null;
		}
		GameObject.Find("PackNameText").GetComponent<TextMesh>().text = this.currentLevel.ToString();
		GameObject.Find("LevelTimeText").GetComponent<TextMesh>().text = TimeManager.FormatTime(this.gameStatus.AllPacks[this.currentPack - 1].worlds[this.currentWorld - 1].levels[this.currentLevel - 1].levelTime);
		// Coins show as collected/total, with collected = total - remaining: total 10 and
		// remaining 3 give "7/10"; both zero gives "0".
		if(this.gameStatus.AllPacks[this.currentPack - 1].worlds[this.currentWorld - 1].levels[this.currentLevel - 1].remainingCoins == 0
        &&this.gameStatus.AllPacks[this.currentPack - 1].worlds[this.currentWorld - 1].levels[this.currentLevel - 1].totalCoins == 0)
			GameObject.Find("LevelCoinsText").GetComponent<TextMesh>().text = 0 + string.Empty;
		else
			GameObject.Find("LevelCoinsText").GetComponent<TextMesh>().text = this.gameStatus.AllPacks[this.currentPack - 1].worlds[this.currentWorld - 1].levels[this.currentLevel - 1].totalCoins - this.gameStatus.AllPacks[this.currentPack - 1].worlds[this.currentWorld - 1].levels[this.currentLevel - 1].remainingCoins + "/" + this.gameStatus.AllPacks[this.currentPack - 1].worlds[this.currentWorld - 1].levels[this.currentLevel - 1].totalCoins;
		this.step[0] = false;
		this.step[1] = false;
		this.step[2] = true;
		this.slidePressed = false;
		yield break;
	}

	/// <summary>
	/// Tween callback: passing 0 makes the neighbour equal to the current slot, so only the current
	/// pack or world stays visible.
	/// </summary>
	private void TweenComplete()
	{
		this.EnableSelectLevelController();
		if (this.step[0])
		{
			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(this.textManager.GetText("pack" + this.currentPack + "Name_id"));
			this.ActivatePackObjects(0);
		}
		if (this.step[1])
		{
			Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdatePath(this.textManager.GetText("pack" + this.currentPack + "Name_id") + " / " + this.textManager.GetText(TextIds.world_id.ToString()) + " " + this.currentWorld);
			this.ActivateWorldObjects(0);
		}
	}

	/// <summary>
	/// Locked packs are dimmed to half alpha and lose their collider; the unlock button appears on
	/// every pack but index 0 unless the pack is done.
	/// </summary>
	private void CheckPackStatus()
	{
		for (int i = 0; i < this.gameStatus.AllPacks.Count; i++)
		{
			if (this.gameStatus.AllPacks[i].locked)
			{
				this.levelSelectObjects.levelSelectPacks[i].text.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
				this.levelSelectObjects.levelSelectPacks[i].packText.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
				this.levelSelectObjects.levelSelectPacks[i].phaseNameText.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
				this.levelSelectObjects.levelSelectPacks[i].storyText.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
				this.levelSelectObjects.levelSelectPacks[i].storyText2.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
				this.levelSelectObjects.levelSelectPacks[i].collider.enabled = false;
				if (i != 0)
				{
					this.levelSelectObjects.levelSelectPacks[i].unLockButton.SetActive(true);
				}
			}
			else if (this.gameStatus.AllPacks[i].done)
			{
				this.levelSelectObjects.levelSelectPacks[i].text.renderer.material.color = new Color(1f, 1f, 1f, 1f);
				this.levelSelectObjects.levelSelectPacks[i].packText.renderer.material.color = new Color(1f, 1f, 1f, 1f);
				this.levelSelectObjects.levelSelectPacks[i].storyText.renderer.material.color = new Color(1f, 1f, 1f, 1f);
				this.levelSelectObjects.levelSelectPacks[i].storyText2.renderer.material.color = new Color(1f, 1f, 1f, 1f);
				this.levelSelectObjects.levelSelectPacks[i].phaseNameText.renderer.material.color = new Color(1f, 1f, 1f, 1f);
				this.levelSelectObjects.levelSelectPacks[i].unLockButton.SetActive(false);
			}
			else if (i != 0)
			{
				this.levelSelectObjects.levelSelectPacks[i].unLockButton.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Shows the current pack and one neighbour at index currentPack - 1 - next, wrapping at both
	/// ends: currentPack 1 with next 1 gives -1, which becomes the last index.
	/// </summary>
	private void ActivatePackObjects(int next)
	{
		int neighbour = this.currentPack - 1 - next;
		if (neighbour >= this.gameStatus.AllPacks.Count)
		{
			neighbour = 0;
		}
		if (neighbour < 0)
		{
			neighbour = this.gameStatus.AllPacks.Count - 1;
		}
		for (int i = 0; i < this.gameStatus.AllPacks.Count; i++)
		{
			if (i == this.currentPack - 1 || i == neighbour)
			{
				this.levelSelectObjects.levelSelectPacks[i].text.SetActive(true);
				this.levelSelectObjects.levelSelectPacks[i].packText.SetActive(true);
				this.levelSelectObjects.levelSelectPacks[i].storyText.SetActive(true);
				this.levelSelectObjects.levelSelectPacks[i].storyText2.SetActive(true);
				this.levelSelectObjects.levelSelectPacks[i].phaseNameText.SetActive(true);
				// Visible packs get a stronger tint alpha than hidden ones, which fall to 0.1.
				this.levelSelectObjects.levelSelectPacks[i].collider.gameObject.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.463f));
				if (this.gameStatus.AllPacks[i].done)
				{
					this.levelSelectObjects.levelSelectPacks[i].unLockButton.SetActive(false);
				}
				else if (i != 0)
				{
					this.levelSelectObjects.levelSelectPacks[i].unLockButton.SetActive(true);
				}
			}
			else
			{
				this.levelSelectObjects.levelSelectPacks[i].text.SetActive(false);
				this.levelSelectObjects.levelSelectPacks[i].packText.SetActive(false);
				this.levelSelectObjects.levelSelectPacks[i].storyText.SetActive(false);
				this.levelSelectObjects.levelSelectPacks[i].storyText2.SetActive(false);
				this.levelSelectObjects.levelSelectPacks[i].phaseNameText.SetActive(false);
				this.levelSelectObjects.levelSelectPacks[i].collider.gameObject.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.1f));
				this.levelSelectObjects.levelSelectPacks[i].unLockButton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same neighbour rule as ActivatePackObjects, over the worlds of the current pack:
	/// currentWorld 3 with next -1 gives index 3, which wraps to 0 when the pack has three worlds.
	/// </summary>
	private void ActivateWorldObjects(int next)
	{
		int neighbour = this.currentWorld - 1 - next;
		if (neighbour >= this.gameStatus.AllPacks[this.currentPack - 1].worlds.Count)
		{
			neighbour = 0;
		}
		if (neighbour < 0)
		{
			neighbour = this.gameStatus.AllPacks[this.currentPack - 1].worlds.Count - 1;
		}
		for (int i = 0; i < this.gameStatus.AllPacks[this.currentPack - 1].worlds.Count; i++)
		{
			if (i == this.currentWorld - 1 || i == neighbour)
			{
				this.levelSelectObjects.levelSelectWorld[i].titleText.SetActive(true);
				this.levelSelectObjects.levelSelectWorld[i].bg.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.463f));
				this.ActivateRestOfTheObjects(i, true);
			}
			else
			{
				this.levelSelectObjects.levelSelectWorld[i].titleText.SetActive(false);
				this.levelSelectObjects.levelSelectWorld[i].bg.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.1f));
				this.ActivateRestOfTheObjects(i, false);
			}
		}
	}

	/// <summary>
	/// Needed because CheckPackStatus disables colliders of locked packs but never enables them.
	/// </summary>
	private void EnablePackCollider(int pack)
	{
		this.levelSelectObjects.levelSelectPacks[pack].collider.enabled = true;
	}

	/// <summary>
	/// Toggles only the level slots that the world has data for; slots beyond its level count are
	/// left as they are.
	/// </summary>
	private void ActivateRestOfTheObjects(int currentItem, bool state)
	{
		for (int i = 0; i < this.levelSelectObjects.levelSelectWorld[currentItem].levels.Length; i++)
		{
			if (i < this.gameStatus.AllPacks[this.currentPack - 1].worlds[currentItem].levels.Count)
			{
				this.levelSelectObjects.levelSelectWorld[currentItem].levels[i].transform.parent.gameObject.SetActive(state);
			}
		}
	}

	/// <summary>
	/// Recolours each world title by its state and sets every level slot of the current pack:
	/// locked, done and unlocked levels each show one of the locked, done or selected markers.
	/// </summary>
	private void CheckWorldStatus()
	{
		Debug.Log("CheckWorldStatus de " + (this.currentPack - 1) + " are " + this.gameStatus.AllPacks[this.currentPack - 1].worlds.Count + " lumi");
		for (int i = 0; i < this.gameStatus.AllPacks[this.currentPack - 1].worlds.Count; i++)
		{
			if (this.gameStatus.AllPacks[this.currentPack - 1].worlds[i].locked)
			{
				Debug.Log("lumea " + i + " is locked");
				this.levelSelectObjects.levelSelectWorld[i].titleText.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
			}
			else if (this.gameStatus.AllPacks[this.currentPack - 1].worlds[i].done)
			{
				Debug.Log("lumea " + i + " is done");
				this.levelSelectObjects.levelSelectWorld[i].titleText.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				Debug.Log("lumea " + i + " is unlocked");
				this.levelSelectObjects.levelSelectWorld[i].titleText.renderer.material.color = this.initialColorWorld;
			}
			// The scene may hold more level slots than a world has levels; extra slots are hidden
			// entirely.
			for (int j = 0; j < this.levelSelectObjects.levelSelectWorld[i].levels.Length; j++)
			{
				if (j < this.gameStatus.AllPacks[this.currentPack - 1].worlds[i].levels.Count)
				{
					if (this.gameStatus.AllPacks[this.currentPack - 1].worlds[i].levels[j].levelLocked)
					{
						Debug.Log(string.Concat(new object[]
						{
							"level ",
							j,
							" din lumea ",
							i,
							" is locked"
						}));
						// Locked levels lose their collider, so their button cannot be pressed.
						this.levelSelectObjects.levelSelectWorld[i].levels[j].collider.enabled = false;
						this.levelSelectObjects.levelSelectWorld[i].levels[j].renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
						this.levelSelectObjects.levelSelectWorld[i].texts[j].renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
						this.levelSelectObjects.levelSelectWorld[i].levels[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].texts[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].done[j].SetActive(false);
						this.levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(false);
					}
					else if (this.gameStatus.AllPacks[this.currentPack - 1].worlds[i].levels[j].levelDone)
					{
						Debug.Log(string.Concat(new object[]
						{
							"level ",
							j,
							" din lumea ",
							i,
							" is done"
						}));
						this.levelSelectObjects.levelSelectWorld[i].levels[j].collider.enabled = true;
						this.levelSelectObjects.levelSelectWorld[i].levels[j].renderer.material.color = new Color(1f, 1f, 1f, 1f);
						this.levelSelectObjects.levelSelectWorld[i].texts[j].renderer.material.color = new Color(1f, 1f, 1f, 1f);
						this.levelSelectObjects.levelSelectWorld[i].levels[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].texts[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(false);
						this.levelSelectObjects.levelSelectWorld[i].done[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(false);
					}
					else
					{
						Debug.Log(string.Concat(new object[]
						{
							"level ",
							j,
							" din lumea ",
							i,
							" is unlocked "
						}));
						this.levelSelectObjects.levelSelectWorld[i].levels[j].collider.enabled = true;
						this.levelSelectObjects.levelSelectWorld[i].levels[j].renderer.material.color = this.initialColorLevel;
						this.levelSelectObjects.levelSelectWorld[i].texts[j].renderer.material.color = this.initialColorPack;
						this.levelSelectObjects.levelSelectWorld[i].levels[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].texts[j].SetActive(true);
						this.levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(false);
						this.levelSelectObjects.levelSelectWorld[i].done[j].SetActive(false);
						this.levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(true);
					}
				}
				else
				{
					Debug.Log(string.Concat(new object[]
					{
						"lumea ",
						i,
						" nu are level ",
						j
					}));
					this.levelSelectObjects.levelSelectWorld[i].levels[j].SetActive(false);
					this.levelSelectObjects.levelSelectWorld[i].texts[j].SetActive(false);
					this.levelSelectObjects.levelSelectWorld[i].locked[j].SetActive(false);
					this.levelSelectObjects.levelSelectWorld[i].done[j].SetActive(false);
					this.levelSelectObjects.levelSelectWorld[i].selected[j].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Re-enables the view, replays its start animation and resets packId to 0.
	/// </summary>
	public void ReturnView()
	{
		this.correspondingView.EnableGenericInterfaceView();
		this.correspondingView.gameObject.GetComponent<Animator>().SetTrigger("StartAnimation");
		this.packId = 0;
	}
}
