using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The host part of a level scene (PackP_WorldW_LevelL): the objects LevelController and the cars look up,
// the HUD, counter, popup and effect prefabs, the animation controllers the engine would run, and a start
// that boots the game (BootScene) and opens a level as the level select's Play does. Level tests derive from it.
public abstract class LevelScene : Host
{
	protected static readonly string[] Sides = { "FL", "FR", "RL", "RR" };

	// The forms' names in their damage points and body colliders (BodyCollider/Collider_<form>).
	protected static readonly string[] FormNames = { "Truck", "Fire", "Drill", "Helicopter" };

	// Named parts of each body form (Body/Body_Transformation0<form>), every upgrade's model.
	static readonly string[][] formParts =
	{
		new string[0],
		new[] { "MuzzleFlash", "Weapon_RoundBase", "Weapon_SmallArmPivot", "Weapon_Turret", "SecondPointDirection",
			"MuzzleFlash001", "MuzzleFlash002", "Weapon_RoundBase001", "Weapon_SmallArmPivot001", "Weapon_Turret001",
			"Weapon_Turret002", "SecondPointDirection001", "SecondPointDirection002", "Weapon_RoundBase002",
			"Weapon_SmallArmPivot002", "Cylinder244" },
		new[] { "Drill_Segment_01", "Drill_Segment_02", "Drill_Segment_03", "Drill_Segment_004", "Drill_Segment_005",
			"Drill_Segment_006", "Drill_Segment_007", "Drill_Segment_008", "Drill_Segment_009" },
		new[] { "Heli_BladesCenter", "Heli_BladesCenter003", "Heli_BladesCenter004", "Heli_BladesCenter005", "Heli_BladesCenter006" }
	};

	// The level's pickups and triggers: name, tag and place along the track (z).
	protected static readonly (string name, string tag, float z)[] Things =
	{
		("Coins", "Coins", 10), ("Coins", "Coins", 12), ("Coins", "Coins", 14), ("LifeBonus", "LifeBonus", 20),
		("Artefact", "Artefact", 30), ("TimeBonus", "TimeBonus", 40), ("GunBox", "GunTruck", 50),
		("DrillBox", "DrillTruck", 60), ("HeliBox", "HeliTruck", 70), ("TruckBox", "NormalTruck", 80),
		("Finish", "Finish", 200), ("Death", "Death", -30)
	};

	static readonly string[] pickupTags = { "Coins", "LifeBonus", "Artefact", "TimeBonus" };

	static readonly string[] endButtons = { "RestartButton_InGameLevelCompletedPopup", "MenuButton_InGameLevelCompletedPopup" };

	// The popups a level opens (Resources "Popups/<name>"): script and parts. Parts named ...Button... are
	// buttons, the others texts; a script's public TextMesh fields get a text part of the field's name.
	static readonly (string name, Type script, string[] parts)[] popups =
	{
		("InGameMenu_Popup", typeof(InGameMenuPopup), new[] { "MenuButton_InGameMenuPopup", "ResumeButton_InGameMenuPopup", "RestartButton_InGameMenuPopup" }),
		("LevelCompleted_Popup", typeof(InGameLevelCompletedPopUp), new[] { "ExperienceValueText", "CoinsValueText", "TotalCoinsValueText", endButtons[0], endButtons[1] }),
		("LevelFailed_Popup", typeof(InGameLevelCompletedPopUp), new[] { "ExperienceValueText", "CoinsValueText", "TotalCoinsValueText", endButtons[0], endButtons[1] }),
		("LevelFailedContinue_Popup", typeof(OutOfTimePopup), new[] { endButtons[0], endButtons[1], "ContinuetButton_InGameLevelCompletedPopup", "WatchVideo_InGameLevelCompletedPopup" }),
		("StoryTelling_PopupLevel", typeof(StoryTellingPopup), new[] { "StoryPopupText", "CloseButton_StoryPopup" }),
		("Shop_Popup", typeof(ShopPopup), new[] { "CloseButton_ShopPopup" }),
		("Confirm_Popup", typeof(ConfirmPopup), new string[0]),
		("Tutorial_Transform", typeof(TutorialPopup), new[] { "CloseButton_StoryPopup" }),
		("Tutorial_Heli", typeof(TutorialPopup), new[] { "CloseButton_StoryPopup" })
	};

	static readonly string[] hudTexts = { "HealthText", "CoinsText", "TimeText", "XPText", "LevelNameText", "Item1Num", "Item2Num", "Item3Num" };
	static readonly string[] hudButtons =
	{
		"AccelerationButton_InGameInterface", "BrakeButton_InGameInterface", "FrontButton_InGameInterface", "BackButton_InGameInterface",
		"FireButton_InGameInterface", "MenuButton_InGameInterface", "InGameItem1", "InGameItem2", "InGameItem3"
	};

	protected LevelScene()
	{
		RegisterPrefabs();
		Application.sceneLoaded += PlaceScene;
	}

	protected static GameStatus Status { get { return GameManager.Instance.GetGameStatus(); } }
	protected static LevelController Level { get { return LevelController.Instance; } }
	protected static GameObject Truck { get { return GameObject.Find("Truck"); } }
	protected static IInput Buttons { get { return GameManager.Instance.GetInputManager(); } }

	// Boots the game as the program does up to its title scene, with a saved record (cinematic seen,
	// tutorials done, then the test's edits), then opens the level as the level select's Play does and runs
	// until the countdown is over and the HUD takes input.
	protected static void StartLevel(int pack = 0, int world = 0, int level = 0, Action<SavedProperties> edit = null)
	{
		BootToTitle(edit);
		OpenLevel(pack, world, level);
	}

	protected static void BootToTitle(Action<SavedProperties> edit = null)
	{
		BootScene.Place();
		Until(() => GameManager.Instance.GetGameStatus() != null, "the save loaded");
		SavedProperties saved = Status.savedProperties;
		saved.showCinematic = false;
		saved.showAccTutorial = saved.showFireTutorial = saved.showDrillTutorial = saved.showChopperTutorial = saved.showTransformTutorial = false;
		if (edit != null) edit(saved);
		Status.SaveGameStatus();
		Assert.True(BootScene.RunToFirstScene(3600), "the title scene never opened");
	}

	// Opens the level scene as the level select's Play does; with play, runs to the countdown's end.
	protected static void OpenLevel(int pack, int world, int level, bool play = true)
	{
		GameStatus.currentLevel = "Pack" + pack + "_World" + world + "_Level" + level;
		GameManager.Instance.GetAssetLoader().LoadNewScene(GameStatus.currentLevel, true, LoadingDirection.Default);
		Status.SetCurrentLevel(pack, world, level);
		Until(() => Application.loadedLevelName == GameStatus.currentLevel, "the level scene");
		if (play) RunToPlay();
	}

	// Runs until the countdown is gone, the truck may drive and the HUD and the keys answer.
	protected static void RunToPlay()
	{
		Until(() => GameObject.Find("InGameInterface(Clone)") != null && GameObject.Find("TimeCounter(Clone)") == null && !LevelController.stopCar, "the countdown's end");
		Frames(3);
	}

	// What the engine sends when a trigger meets the truck's body.
	protected static void SendTrigger(GameObject other, string message = "OnTriggerEnter")
	{
		Truck.SendMessage(message, other.collider, SendMessageOptions.DontRequireReceiver);
	}

	// A touch released on the named button; Press holds it down.
	protected static void Click(string button)
	{
		Buttons.TriggerButtonUpEvent(Find(button));
	}

	protected static void Press(string button)
	{
		Buttons.TriggerButtonPressedEvent(Find(button));
	}

	protected static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, name + " is not in the scene");
		return go;
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	// Whether the form's body is shown with its unfolding played (its Animator done).
	protected static bool Unfolded(int form)
	{
		GameObject body = GameObject.Find("Body_Transformation0" + form);
		return body != null && !body.GetComponent<Animator>().enabled;
	}

	// Runs until the popup is open and has slid in (it takes clicks from then on).
	protected static GameObject Popup(string name)
	{
		Until(() => GameObject.Find(name) != null, name);
		PlayerLoop.Run(0.7f);
		return GameObject.Find(name);
	}

	protected static WheelCollider WheelCollider(string side)
	{
		return Find("WheelCollider_" + side).GetComponent<WheelCollider>();
	}

	// A scene object of the level: a trigger collider with the given scripts (pickups fly to the HUD).
	protected static GameObject Thing(string name, string tag, float z, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(0, 1, z);
		go.AddComponent<BoxCollider>().isTrigger = true;
		if (Array.IndexOf(pickupTags, tag) >= 0) go.AddComponent<ColectablesAnimation>();
		foreach (Type script in scripts) go.AddComponent(script);
		return go;
	}

	// The level scene's objects, each root filled while inactive, then woken as a loaded scene is.
	static void PlaceScene(string sceneName)
	{
		if (!sceneName.StartsWith("Pack")) return;
		var roots = new List<GameObject>();
		Func<string, GameObject> root = name => { var go = new GameObject(name); go.SetActive(false); roots.Add(go); return go; };

		root("Desert");
		GameObject holder = root("MainCameraHolder");
		Child<Camera>(holder, "Main Camera").tag = "MainCamera";
		holder.AddComponent<InGameCameraManager>();
		PlaceTruck(root("Truck"));
		root("LevelController").AddComponent<LevelController>();
		foreach (var thing in Things) Thing(thing.name, thing.tag, thing.z);
		foreach (GameObject go in roots) go.SetActive(true);
	}

	static void PlaceTruck(GameObject truck)
	{
		truck.transform.position = new Vector3(0, 1, 0);
		truck.AddComponent<Rigidbody>();
		GameObject body = Child(truck, "Body");
		for (int form = 0; form < 4; form++)
		{
			GameObject part = Child(body, "Body_Transformation0" + form);
			part.AddComponent<Animator>();
			part.AddComponent<TransformClip>();
			Child<SkinnedMeshRenderer>(part, "Mesh");
			foreach (string name in formParts[form]) Child(part, name);
		}
		// The helicopter form holds the wheels' mounts of each upgrade.
		GameObject heli = body.transform.Find("Body_Transformation03").gameObject;
		foreach (string side in new[] { "FL", "FR", "BL", "BR" })
		{
			Child<Animator>(truck, "Truck_Suspension_" + side);
		}

		GameObject wheels = Child(truck, "Wheels");
		GameObject colliders = Child(truck, "WheelColliders");
		Child(truck, "WheelCollidersHelpers");
		IntitializeWheels init = truck.AddComponent<IntitializeWheels>();
		init.wheelsParent = wheels.transform;
		for (int i = 0; i < 4; i++)
		{
			string side = Sides[i];
			Set(init, "wheels" + side, Child(wheels, "Wheel_" + side).transform);
			Child<ParticleSystem>(wheels, "Dust_" + side);
			WheelCollider collider = Child<WheelCollider>(colliders, "WheelCollider_" + side);
			collider.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
			Set(init, "wheels" + side + "Collider", collider);
			for (int upgrade = 0; upgrade < 3; upgrade++)
				Set(init, "wheels" + side + "Parent" + upgrade, Child(heli, "WheelMount_" + side + upgrade).transform);
		}

		Child(truck, "RayCastDamageOrigin");
		GameObject damagePoints = Child(truck, "RayCastDamageDestination");
		GameObject bodyColliders = Child(truck, "BodyCollider");
		foreach (string form in FormNames)
		{
			Child(damagePoints, "DamagePoint_" + form);
			Child<BoxCollider>(bodyColliders, "Collider_" + form);
		}
		Child(truck, "CenterOfMass").transform.localPosition = new Vector3(0, -0.5f, 0);
		Child<BoxCollider>(truck, "FindTargetGun").isTrigger = true;
		Child<BoxCollider>(truck, "FindTargetDrill").isTrigger = true;
		Child(truck, "LookAt").transform.localPosition = new Vector3(0, 0, 5);
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field).SetValue(target, value);
	}

	static void RegisterPrefabs()
	{
		RegisterHud();

		GameObject counter = Prefab("Interfaces/TimeCounter");
		counter.AddComponent<Animator>();
		counter.AddComponent<CountdownClip>();

		GameObject gameOver = Prefab("Interfaces/GameOver");
		Child<BoxCollider>(gameOver, "RestartButton_GameOver");
		Child<BoxCollider>(gameOver, "MainMenuButton_GameOver");
		gameOver.AddComponent<GameOverController>();
		gameOver.AddComponent<GameOverView>();

		Prefab("Loading/PopupBg").AddComponent<SpriteRenderer>();
		foreach (var popup in popups)
		{
			GameObject go = Prefab("Popups/" + popup.name);
			foreach (string part in popup.parts) Part(go, part);
			Component script = go.AddComponent(popup.script);
			foreach (FieldInfo field in popup.script.GetFields())
				if (field.FieldType == typeof(TextMesh)) field.SetValue(script, Part(go, field.Name).GetComponent<TextMesh>());
		}

		foreach (string effect in new[] { "PowerEffect", "HpEffect", "TimeEffect" })
		{
			GameObject picture = Child(Prefab("Effects/" + effect), "Picture");
			picture.AddComponent<SpriteRenderer>();
			picture.AddComponent<TextMesh>();
		}
		Resources.Register("Textures/TargetLock", new Texture2D(64, 64));
	}

	static GameObject Part(GameObject parent, string name)
	{
		GameObject part = Child(parent, name);
		part.AddComponent<BoxCollider>();
		if (name.Contains("Button")) return part;
		part.AddComponent<MeshRenderer>();
		part.AddComponent<TextMesh>();
		part.AddComponent<RetroPrinterScriptBasic>();
		part.AddComponent<RetroPrinterScriptBasicUsingFrames>();
		return part;
	}

	// Resources "Interfaces/InGameInterface": the texts, boost icons, buttons and transform buttons the HUD
	// scripts look up, wired into InGameInterfaceController as the prefab has them.
	static void RegisterHud()
	{
		GameObject hud = Prefab("Interfaces/InGameInterface");
		foreach (string text in hudTexts) Part(hud, text);
		foreach (string button in hudButtons) Part(hud, button);
		for (int i = 1; i <= 3; i++)
		{
			GameObject mask = Child(hud, "IconMask" + i);
			mask.AddComponent<MeshFilter>();
			mask.AddComponent<MeshRenderer>();
			mask.AddComponent<RectMaskEffect>();
		}
		Child(hud, "Health_Bar");
		Child(hud, "HUDEffect");

		InGameInterfaceController controller = hud.AddComponent<InGameInterfaceController>();
		controller.accButton = hud.transform.Find("AccelerationButton_InGameInterface");
		controller.fireButton = hud.transform.Find("FireButton_InGameInterface");
		controller.fireButtonIcon = Child<SpriteRenderer>(controller.fireButton.gameObject, "FireIcon");
		controller.fireIcon = HudSprite("Gun");
		controller.chopperIcon = HudSprite("Helicopter");
		controller.damageIndicator = Child(hud, "DamageIndicator");
		controller.damageIndicator.SetActive(false);
		controller.leftArrow = hud.transform.Find("BackButton_InGameInterface").gameObject;
		controller.rightArrow = hud.transform.Find("FrontButton_InGameInterface").gameObject;
		string[] buttons = { "GunButton", "DrillButton", "HelicopterButton" };
		for (int i = 0; i < 3; i++)
		{
			controller.buttons[i] = Part(hud, buttons[i]);
			controller.buttons[i].AddComponent<ScaleTransformButton>();
			controller.buttonIcons[i] = Child<SpriteRenderer>(controller.buttons[i], "Icon").gameObject;
			controller.lightIcons[i] = Child<SpriteRenderer>(controller.buttons[i], "Light").gameObject;
		}
		for (int form = 0; form < 4; form++)
		{
			string name = ((TransformMode)form).ToString();
			controller.buttonSprites[form] = HudSprite(name);
			controller.lightSprites[form] = Resources.Load<Sprite>("HUD/Lights/" + name);
		}
	}

	static Sprite HudSprite(string name)
	{
		return Resources.Load<Sprite>("HUD/" + name);
	}

	// The countdown's controller asset: counts 3, 2, 1 on unscaled time (it also runs after a pause), then Done.
	public class CountdownClip : MonoBehaviour
	{
		public float seconds = 3;
		float shown;

		void Start()
		{
			GetComponent<Animator>().Play("Count");
		}

		void Update()
		{
			float before = shown;
			shown += Time.unscaledDeltaTime;
			if (before < seconds && shown >= seconds) GetComponent<Animator>().Play("Done");
		}
	}

	// A body form's controller asset: StartTransform plays CarTransform; ReverseTransform folds back and
	// reaches Idle after the animator's state length.
	public class TransformClip : MonoBehaviour
	{
		int seen;
		float idleAt = -1;

		void Update()
		{
			Animator animator = GetComponent<Animator>();
			for (; seen < animator.triggers.Count; seen++)
			{
				if (animator.triggers[seen] == "StartTransform") animator.Play("CarTransform");
				if (animator.triggers[seen] == "ReverseTransform")
				{
					animator.Play("ReverseTransform");
					idleAt = Time.time + animator.stateLength;
				}
			}
			if (idleAt >= 0 && Time.time >= idleAt)
			{
				animator.Play("Idle");
				idleAt = -1;
			}
		}
	}
}
