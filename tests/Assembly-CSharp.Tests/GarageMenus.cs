/*
 * Builds the garage parts and menu prefabs that the garage tests drive, and the helpers those
 * tests share. PlaceGarageParts runs from PlaceGarage once the scene's truck and platform exist,
 * and RegisterMenuPrefabs runs at the end of RegisterPrefabs, which puts each prefab in Resources.
 * Parts, Shown, StateButton, Offer, Story and Typed build the repeated children. GarageMenusTest
 * clears the statics a previous test left behind, and on disposal it fails the test if the player
 * loop recorded exceptions.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The garage's car preview, upgrades, skins, shop and level select: their prefabs and popups, the
// menu truck's upgrade parts and wheels, and the level select's panels on the round platform.
public abstract partial class GarageScene
{
	static partial void PlaceGarageParts()
	{
		// Each form shows Upgrade0..2 (each with Colour0..3) and Skin0..3, and has a wheel with Wheel0..2.
		GameObject truck = GameObject.Find("MenuTruck");
		for (int car = 0; car < 4; car++)
		{
			GameObject body = truck.transform.Find("Body_Transformation0" + car).gameObject;
			// The front-left wheel of each body holds the Wheel0..2 models, one for each upgrade
			// level built in the loop below.
			GameObject wheel = Child(body, "Wheel_FL");
			for (int upgrade = 0; upgrade < 3; upgrade++)
			{
				GameObject part = Child(body, "Upgrade" + upgrade);
				for (int colour = 0; colour < 4; colour++) Child(part, "Colour" + colour);
				Child(wheel, "Wheel" + upgrade);
			}
			for (int skin = 0; skin < 4; skin++) Child(body, "Skin" + skin);
			// Added last, once Wheel0..2 already exist under the wheel.
			wheel.AddComponent<WheelComponentMenu>();
		}

		// RoundPlatform is the animated root from PlaceGarage, so the level select's objects hang
		// under the platform that Platform later animates.
		LevelSelectObjects objects = GameObject.Find("RoundPlatform").AddComponent<LevelSelectObjects>();
		Button(objects.gameObject, "RoundProjection");
		GameObject packs = Child(objects.gameObject, "Cylinder1ToRotate");
		// Packs are numbered from 1, so pack 3 is named Pack_3 and its unlock button is UnLock3,
		// and its collider is the BoxCollider that Button added.
		objects.levelSelectPacks = Enumerable.Range(1, 5).Select(p => {
			GameObject pack = Shown(Button(packs, "Pack_" + p));
			return new LevelSelectObjects.LevelSelectPack { text = Text(pack, "Text").gameObject, packText = Text(pack, "PackText").gameObject,
				phaseNameText = Text(pack, "PhaseText").gameObject, storyText = Text(pack, "StoryText").gameObject,
				storyText2 = Text(pack, "StoryText2").gameObject, unLockButton = Button(pack, "UnLock" + p), collider = pack.collider };
		}).ToArray();
		GameObject worlds = Child(objects.gameObject, "Cylinder2ToRotate");
		// Worlds and levels are numbered from 1 (World_1..3, Level_1..5), but Parts numbers its
		// marks from 0, so Level_1 pairs with Locked0, Done0 and Selected0.
		objects.levelSelectWorld = Enumerable.Range(1, 3).Select(w => {
			GameObject world = Shown(Button(worlds, "World_" + w)), levels = Child(world, "Levels");
			return new LevelSelectObjects.LevelSelectWorld { titleText = Text(world, "WorldText").gameObject, bg = world,
				levels = Enumerable.Range(1, 5).Select(l => Shown(Button(levels, "Level_" + l))).ToArray(),
				texts = Enumerable.Range(1, 5).Select(l => Text(levels, "LevelText").gameObject).ToArray(),
				locked = Parts(levels, "Locked", 5), done = Parts(levels, "Done", 5), selected = Parts(levels, "Selected", 5) };
		}).ToArray();
		GameObject levelPanel = Child(objects.gameObject, "PopUpToRotate");
		Texts(levelPanel, "PackNameText", "LevelTimeText", "LevelCoinsText");
		Button(levelPanel, "CurrentLevel");
		// The platform's animation shows them (GarageMenusTest.Platform).
		packs.SetActive(false);
		worlds.SetActive(false);
		levelPanel.SetActive(false);
	}

	static partial void RegisterMenuPrefabs()
	{
		GameObject preview = MenuPrefab(MenuInterfaces.Upgrades1);
		Upgrades1Controller previewController = preview.AddComponent<Upgrades1Controller>();
		// Cover0..Cover3, one for each of the four forms.
		previewController.coverGo = Parts(preview, "Cover", 4);
		Buttons(preview, AllButtons.BackButton_Menu, AllButtons.NextButton_Upgrades, AllButtons.UpgradeButton_Upgrades,
			AllButtons.NextCarButton_Upgrades, AllButtons.PreviousCarButton_Upgrades, AllButtons.Normal_0_Trans_Button,
			AllButtons.Gun_1_Trans_Button, AllButtons.Drill_2_Trans_Button, AllButtons.Helicopter_3_Trans_Button);
		// Kept in a field of its own, while the other buttons are only found by name.
		previewController.gift = Button(preview, AllButtons.Gift_Button);

		GameObject upgrades = MenuPrefab(MenuInterfaces.Upgrades2);
		upgrades.AddComponent<Upgrades2Controller>().coverGo = Parts(upgrades, "Cover", 4);
		Buttons(upgrades, AllButtons.BackButton_Menu, AllButtons.NextButton_Upgrades2, AllButtons.SkinsButton_Upgrades2,
			AllButtons.UpgradesButton_Upgrades2, AllButtons.ShopButton_Upgrades, AllButtons.NextCarButton_Upgrades,
			AllButtons.PreviousCarButton_Upgrades);
		// Rows Upgrade_1 and Upgrade_2, each with the buttons of colours 0..3.
		GameObject rows = Child(upgrades, "PrefabUpgrades");
		for (int upgrade = 1; upgrade <= 2; upgrade++)
		{
			// Builds paths such as PrefabUpgrades/Upgrade_1/Buttons/UpgradeButton_0, and each
			// button carries PriceText plus Owned and Locked marks.
			GameObject holder = Child(Child(rows, "Upgrade_" + upgrade), "Buttons");
			for (int colour = 0; colour < 4; colour++) StateButton(holder, "UpgradeButton_" + colour, "Owned", "Locked");
		}
		Child(rows, "Select1");
		Child(rows, "Select2");
		// The Upgrades2_Menu prefab holds only its quick button and that button's text, nested two
		// levels down.
		GameObject quick = Child(Child(MenuPrefab(MenuInterfaces.Upgrades2_Menu), "CenterElements"), "QuickSecondUpgrades");
		Button(quick, AllButtons.QuickButton_Upgrades2);
		Text(quick, "QuickButtonText");
		GameObject buyPanel = MenuPrefab(MenuInterfaces.Upgrades2_Preview);
		Texts(buyPanel, "PriceNumberText", "UpgradeTitleText", "BuyButtonText");
		Buttons(buyPanel, AllButtons.BuyButton_BG, AllButtons.CancelButton_BG);
		Child(buyPanel, "PlaceArrowHere");
		GameObject skins = MenuPrefab(MenuInterfaces.Skins);
		skins.AddComponent<SkinsPrefabManager>();
		for (int skin = 0; skin < 4; skin++) StateButton(skins, "SkinButton_" + skin, "Owned", "Selected");

		GameObject shop = MenuPrefab(MenuInterfaces.Shop);
		ShopController shopController = shop.AddComponent<ShopController>();
		Child(shop, "ShopItems");
		// Page_0 and Page_1; the second starts inactive, so the item page is the one shown first.
		shopController.pages = Parts(shop, "Page_", 2);
		shopController.pages[1].SetActive(false);
		shopController.covers = Parts(shop, "ShopCover", 2).Select(Shown).ToArray();
		Buttons(shopController.pages[0], AllButtons.Item_Power_Coin, AllButtons.Item_Power_RMB, AllButtons.Item_Repair_Coin,
			AllButtons.Item_Repair_RMB, AllButtons.Item_Time_Coin, AllButtons.Item_Time_RMB);
		// Pack buttons pack1..pack4 live on the hidden second page.
		for (int i = 1; i <= 4; i++) Button(shopController.pages[1], "pack" + i);
		Buttons(shop, AllButtons.ShopNextPack, AllButtons.ShopPreviousPack, AllButtons.BackButton_Menu);

		GameObject levelSelect = MenuPrefab(MenuInterfaces.LevelSelect);
		SelectLevelController selectLevel = levelSelect.AddComponent<SelectLevelController>();
		selectLevel.arrow1 = Button(levelSelect, AllButtons.NextWorldButton_LevelSelect);
		selectLevel.arrow2 = Button(levelSelect, AllButtons.PreviousWorldButton_LevelSelect);
		Button(levelSelect, AllButtons.BackButton_Menu);
		for (int i = 1; i <= 3; i++)
		{
			Button(levelSelect, "Item" + i);
			Text(levelSelect, "Item" + i + "Num");
		}

		GameObject confirm = PopupPrefab(PopupNames.Confirm_Popup);
		ConfirmPopup confirmPopup = confirm.AddComponent<ConfirmPopup>();
		confirmPopup.TitleText = Text(confirm, "TitleText");
		confirmPopup.ContentText1 = Text(confirm, "ContentText1");
		confirmPopup.ContentText2 = Text(confirm, "ContentText2");
		Buttons(confirm, AllButtons.Confirm_EnterButton, AllButtons.Confirm_CancelButton);
		// Both quick popups use the same enter and cancel button names, but each lives in its own
		// prefab.
		Offer<QuickLevelPopup>(PopupNames.QuickLevel_Popup, AllButtons.Quick_EnterButton, AllButtons.Quick_CancelButton);
		Offer<QuickSkinPopup>(PopupNames.QuickSkin_Popup, AllButtons.Quick_EnterButton, AllButtons.Quick_CancelButton);
		Offer<UnLockPackagePopup>(PopupNames.UnLockPackage_Popup, AllButtons.UnLock_EnterButton, AllButtons.UnLock_CancelButton);
		Typed(Story<FreeUpgradePopup>(PopupNames.FreeUpgrade_Popup), "storyText", "StoryText");
		Typed(Story<FreeSkinPopup>(PopupNames.FreeSkin_Popup), "storyText", "StoryText");
		// A null field only adds the printed text, since StoryTellingPopup gets no field set here.
		Typed(Story<StoryTellingPopup>(PopupNames.StoryTelling_Popup), null, "StoryPopupText");
	}

	// Parts named name0, name1...
	static GameObject[] Parts(GameObject parent, string name, int count)
	{
		// For example, Parts(p, "Cover", 4) gives Cover0, Cover1, Cover2 and Cover3 in that order.
		return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
	}

	static GameObject Shown(GameObject go)
	{
		// Returns the same object, so it can wrap a Button call or serve as a Select projection.
		go.AddComponent<MeshRenderer>();
		return go;
	}

	// A button with its price text and its state marks.
	static void StateButton(GameObject parent, string name, params string[] marks)
	{
		GameObject button = Button(parent, name);
		Text(button, "PriceText");
		foreach (string mark in marks) Child(button, mark);
	}

	// A paid offer: its typed texts and its two buttons.
	static void Offer<T>(PopupNames name, AllButtons enter, AllButtons cancel) where T : GenericPopup
	{
		T popup = PopupPrefab(name).AddComponent<T>();
		// Each name is both the child's name and a public field of T, which GetField must find.
		foreach (string field in new[] { "title", "desc1Info", "desc2Info", "enterText", "cancelText" }) Typed(popup, field, field);
		Buttons(popup.gameObject, enter, cancel);
	}

	static T Story<T>(PopupNames name) where T : GenericPopup
	{
		T popup = PopupPrefab(name).AddComponent<T>();
		Button(popup.gameObject, AllButtons.CloseButton_StoryPopup);
		return popup;
	}

	// A text the popup types out, set in its field (if named).
	static void Typed(GenericPopup popup, string field, string name)
	{
		// A 4 by 1 box, smaller than Text's default of 6 by 2, plus a RetroPrinterScriptBasic on
		// the text.
		TextMesh text = Text(popup.gameObject, name, 4f, 1f);
		text.gameObject.AddComponent<RetroPrinterScriptBasic>();
		if (field != null) popup.GetType().GetField(field).SetValue(popup, text);
	}
}

// The menus' tests: statics as a fresh program has them, and what a player does and sees.
public abstract class GarageMenusTest : GarageScene
{
	/// <summary>
	/// Statics outlive a test within the test process, so flags a previous test set are put back
	/// before this test boots; the base constructors have already reset the loop and registered the
	/// prefabs.
	/// </summary>
	protected GarageMenusTest()
	{
		Upgrades2Controller.isDisable = false;
		Upgrades2Controller.showSkinsPrefab = false;
		Upgrades2View.showSkinsTutorial = Upgrades2View.showUpgradesTutorial = false;
		ShopController.PurchaseType = 0;
		// These private static callbacks could otherwise still point at objects from an earlier
		// test, so each one is cleared through reflection.
		foreach (string name in new[] { "onCarAnimationComplete", "onCarAnimationReverseComplete" })
			typeof(TransformController).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	public override void Dispose()
	{
		// The finally block makes the base cleanup (loop reset and deleting the prefs folder) run
		// even when the assertion fails.
		try { Assert.Empty(PlayerLoop.exceptions); }
		finally { base.Dispose(); }
	}

	protected static void Tap(GameObject button)
	{
		// The same down-then-up pair as Click, but it takes the object itself rather than a name
		// to look up.
		Inputs.TriggerButtonDownEvent(button);
		Inputs.TriggerButtonUpEvent(button);
	}

	protected static GameObject Body(int car)
	{
		return GameObject.Find("MenuTruck").transform.Find("Body_Transformation0" + car).gameObject;
	}

	// Whether the part at path under the form's body is shown.
	protected static bool Shows(int car, string path)
	{
		return Body(car).transform.Find(path).gameObject.activeSelf;
	}

	// The truck's form change as its animations play it: the body shown folds to Idle, then the
	// current form's body unfolds.
	protected static void PlayTransform()
	{
		// Finds whichever body is active; First throws if none of the four is active.
		Enumerable.Range(0, 4).Select(Body).First(b => b.activeSelf).GetComponent<Animator>().Play("Idle");
		Frames(2);
		// currentTransform selects the body to unfold, for example 2 unfolds
		// Body_Transformation02.
		Body(MenuCarTransformManager.currentTransform).GetComponent<Animator>().Play("CarTransform");
		// Runs 1.2 seconds of player loop, enough for the unfolding to play through.
		PlayerLoop.Run(1.2f);
	}

	// The round platform's animation reaching state and playing it through; it shows the cylinder or
	// level panel of that state.
	protected static void Platform(string state)
	{
		GameObject platform = GameObject.Find("RoundPlatform");
		// Platform_Cylinder1 shows the packs, Platform_CylinderNo2 shows the worlds, and any other
		// state shows the level panel.
		string shown = state == "Platform_Cylinder1" ? "Cylinder1ToRotate" : state == "Platform_CylinderNo2" ? "Cylinder2ToRotate" : "PopUpToRotate";
		platform.transform.Find(shown).gameObject.SetActive(true);
		platform.GetComponent<Animator>().Play(state);
		PlayerLoop.Run(1.1f);
	}

	protected static string TextOf(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	protected static bool Paid(string code)
	{
		// Looks through the Android calls recorded since Host cleared them for this test, matching
		// a Pay call whose first argument is the code.
		return AndroidJavaObject.calls.Any(c => c.method == "Pay" && (string)c.args[0] == code);
	}

	protected static void PopupClosed(PopupNames popup)
	{
		// Waits until no active object carries the popup's name, and fails after Until's frame
		// limit.
		Until(() => GameObject.Find(popup.ToString()) == null, popup + " closed");
	}
}
