/*
 * Goes from the settings' second page into the credits scene and checks that the credits object
 * rises between 1.5 and 1.7 units in two seconds. A button-up on the credits then brings back the
 * settings menu.
 */
using UnityEngine;
using Xunit;

// The credits scene, opened from the settings' second page.
public class CreditsTests : GarageScene
{
	[Fact]
	public void CreditsScrollAndAClickReturnsToSettings()
	{
		BootIntoGarage(MenuInterfaces.Settings);
		Click(AllButtons.NextPage_Settings);
		Click(AllButtons.Credits_Settings);
		Until(() => Application.loadedLevelName == SceneNames.Credits.ToString(), "the credits scene");
		Transform credits = GameObject.Find("Credits").transform;
		float start = credits.position.y;
		PlayerLoop.Run(2f);
		Assert.InRange(credits.position.y - start, 1.5f, 1.7f);

		Inputs.TriggerButtonUpEvent(credits.gameObject);
		MenuIsOpen(MenuInterfaces.Settings);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
