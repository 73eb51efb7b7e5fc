using UnityEngine;
using Xunit;

public class TutorialTests : LevelScene
{
	public TutorialTests()
	{
		Prefab("Bullet/BulletPosition").AddComponent<Bullet>().enabled = false;
	}

	static bool Arrow() { return GameObject.Find("ArrowHolder(Clone)") != null; }

	static void Until(TutorialType step) { Until(() => Level.WhatTutorialType == step, step.ToString()); }

	// Closes a tutorial popup and runs until the game is back at full speed.
	static void Close(string popup)
	{
		Popup(popup);
		Assert.NotEqual("", Find("storyText").GetComponent<TextMesh>().text);
		Click("CloseButton_StoryPopup");
		Until(() => GameObject.Find(popup) == null && Time.timeScale == 1, popup + " closed");
	}

	// A first game: the arrow on the acceleration button holds the truck until it is pressed; a gun
	// box pauses on the pulsing gun button, then the fire arrow waits for a shot; the first tutorial box
	// opens the transform popup; the drill box waits for the drill button; the helicopter box for the
	// helicopter button, then the helicopter popup and the arrow to climb.
	[Fact]
	public void TutorialsWaitForTheirButtons()
	{
		BootToTitle(saved => saved.showAccTutorial = saved.showFireTutorial = saved.showDrillTutorial
			= saved.showChopperTutorial = saved.showTransformTutorial = true);
		OpenLevel(0, 0, 0, play: false);
		Until(TutorialType.tutorial_run);
		Assert.True(Arrow());
		Assert.Equal(0, Time.timeScale);
		Assert.True(LevelController.stopCar);
		Press("AccelerationButton_InGameInterface");
		Buttons.TriggerButtonUpEvent(Find("AccelerationButton_InGameInterface"));
		Frames(1);
		Assert.False(Arrow() || LevelController.stopCar);
		Assert.Equal(1, Time.timeScale);

		SendTrigger(Find("GunBox"));
		Assert.Equal(TutorialType.tutorial_gun, Level.WhatTutorialType);
		Assert.Equal(0, Time.timeScale);
		Frames(10);
		Assert.NotEqual(Vector3.one, Find("GunButton").transform.localScale);
		Buttons.TriggerButtonDownEvent(Find("GunButton"));
		Until(TutorialType.tutorial_fire);
		Until(() => Unfolded(1), "the gun");
		Assert.True(Arrow());
		Press("FireButton_InGameInterface");
		Assert.Equal(TutorialType.tutorial_none, Level.WhatTutorialType);
		Until(() => !Arrow(), "the fire arrow gone");
		Assert.False(Status.savedProperties.showFireTutorial);
		Buttons.TriggerButtonUpEvent(Find("FireButton_InGameInterface"));

		SendTrigger(Thing("TutorialBox", "Tutorial", 55));
		Close("Tutorial_Transform");
		Assert.False(Status.savedProperties.showTransformTutorial);

		SendTrigger(Find("DrillBox"));
		Assert.Equal(TutorialType.tutorial_drill, Level.WhatTutorialType);
		Buttons.TriggerButtonDownEvent(Find("DrillButton"));
		Assert.False(Status.savedProperties.showDrillTutorial);
		Assert.Equal(1, Time.timeScale);
		Until(() => Unfolded(2), "the drill");

		SendTrigger(Find("HeliBox"));
		Assert.Equal(TutorialType.tutorial_heli, Level.WhatTutorialType);
		Buttons.TriggerButtonDownEvent(Find("HelicopterButton"));
		Assert.False(Status.savedProperties.showChopperTutorial);
		Close("Tutorial_Heli");
		Until(TutorialType.tutorial_up);
		Assert.True(Arrow());
		Press("FireButton_InGameInterface");
		Frames(1);
		Assert.False(Arrow() || LevelController.stopCar);
		Until(() => Time.timeScale == 1, "full speed");
		Assert.Empty(PlayerLoop.exceptions);
	}
}
