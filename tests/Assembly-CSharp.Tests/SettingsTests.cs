/*
 * Checks the settings menu opened from the garage's title screen, with every touch sent through
 * the input manager. The quality buttons set the quality level, swap the first button's sprite and
 * save the choice; the language arrow moves to the next language and retranslates the labels;
 * slider drags set the music and fx volumes; the page arrows swap pages; and Back returns to the
 * title screen. Drag turns a local knob position into screen pixels through the GUI camera.
 * ArrowClicks counts arrow-click one-shots, so a reopened menu can be shown to play exactly one
 * click per page step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The settings menu: quality, language, volume sliders, pages and the way back.
public class SettingsTests : GarageScene
{
	// A drag of the slider's knob to local x (-1 to 1 spans the volume) through the input manager.
	static void Drag(string slider, float x)
	{
		Slider s = GameObject.Find(slider).GetComponent<Slider>();
		// The input manager works in screen coordinates, so the knob target goes from the slider's
		// local space to world space, then through the GUI camera to pixels.
		Vector3 screen = CameraManagerGlobal.guiCamera.WorldToScreenPoint(s.transform.TransformPoint(new Vector3(x, 0, 0)));
		// The down event on the knob comes first, so the move that follows is taken as a drag of
		// that knob before the touch ends.
		Inputs.TriggerButtonDownEvent(s.knob.gameObject);
		Inputs.TriggerScreenMovedEvent(screen, s.knob.gameObject);
		Inputs.TriggerScreenTouchEndedEvent(screen);
	}

	[Fact]
	public void QualityLanguageVolumesPagesAndBack()
	{
		// Starting in Korean makes one click on the next-language arrow land on Chinese (shown as
		// ZH).
		BootIntoGarage(MenuInterfaces.TitleScreen, record => record.language = (int)SuportedLanguages.KR);
		Click(AllButtons.SettingsButton_TitleScreen);
		MenuIsOpen(MenuInterfaces.Settings);
		SettingsController settings = GameObject.Find("Settings").GetComponent<SettingsController>();

		Click(AllButtons.QL1);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(settings.highTexture, settings.qualityButtons[0].sprite);
		Click(AllButtons.QL2);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(settings.lowTexture, settings.qualityButtons[0].sprite);
		Assert.Equal(1, Status.savedProperties.quality);

		TextMesh music = GameObject.Find("MusicText").GetComponent<TextMesh>();
		Assert.Equal("Music", music.text);
		Click(AllButtons.NextLanguage_Settings);
		Assert.Equal("ZH", GameObject.Find("NextLanguage_Settings").GetComponent<TextMesh>().text);
		Assert.Equal("音乐", music.text);
		Assert.Equal((int)SuportedLanguages.CN, Saved().language);

		// Volume is (x + 1) / 2: x = 0 gives 0.5 for music, and x = -0.5 gives 0.25 for fx.
		Drag("Music", 0f);
		Drag("Fx", -0.5f);
		ISound sound = GameManager.Instance.GetSoundManager();
		Assert.Equal(0.5f, sound.GetMusicVolume(), 3);
		Assert.Equal(0.25f, sound.GetFxVolume(), 3);
		Assert.Equal(0.5f, Status.savedProperties.musicVolume, 3);
		Assert.Equal(0.25f, Status.savedProperties.fxVolume, 3);
		// The fx bar's x scale follows the volume, so it reads 0.25 too.
		Assert.Equal(0.25f, GameObject.Find("Fx").transform.Find("Settings_SliderBar").localScale.x, 3);

		GameObject page1 = GameObject.Find("Page01");
		Click(AllButtons.NextPage_Settings);
		// Page01 is only deactivated, so the cached reference can still be checked when Previous
		// brings it back.
		Assert.False(page1.activeSelf);
		Assert.True(GameObject.Find("Page02"));
		Click(AllButtons.PreviousPage_Settings);
		Assert.True(page1.activeSelf);

		Click(AllButtons.BackButton_Menu);
		MenuIsOpen(MenuInterfaces.TitleScreen);
		Assert.False(GameObject.Find("Settings"));

		// A Settings menu opened again: one page step, one arrow click.
		Click(AllButtons.SettingsButton_TitleScreen);
		MenuIsOpen(MenuInterfaces.Settings);
		// The count is taken before the click, so earlier arrow sounds do not affect the +1 check.
		int clicks = ArrowClicks();
		Click(AllButtons.NextPage_Settings);
		// GameObject.Find skips inactive objects, so a deactivated Page01 counts as absent here.
		Assert.False(GameObject.Find("Page01"));
		Assert.True(GameObject.Find("Page02"));
		Assert.Equal(clicks + 1, ArrowClicks());
		Assert.Empty(PlayerLoop.exceptions);
	}

	static int ArrowClicks()
	{
		// All sources on the GUI camera are summed, because the click may be played on any of
		// them; clips are matched by the enum's name.
		return CameraManagerGlobal.guiCamera.gameObject.GetComponents<AudioSource>()
			.Sum(source => source.oneShots.Count(shot => shot.clip.name == SoundNames.Sett_ButtonArrow_Click.ToString()));
	}
}
