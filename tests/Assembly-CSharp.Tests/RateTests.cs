/*
 * Loads the rate popup directly through the asset loader and checks its buttons and the two
 * typewriter components. The button theory compares the URLs the app opened and the saved never
 * flag. The typing test narrows the text box on the prefab before opening, so the text is split
 * into pieces. The paused test runs the time-based and frame-based typewriters with timeScale at
 * 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rate popup, and the typewriter its text is written with.
public class RateTests : GarageScene
{
	static GameObject OpenRatePopup()
	{
		// The popup is placed under TitleScreen; PopupIsOpen hands back the popup's object.
		GameManager.Instance.GetAssetLoader().LoadPopup(PopupNames.Rate_Popup.ToString(), GameObject.Find("TitleScreen"));
		return PopupIsOpen(PopupNames.Rate_Popup);
	}

	[Theory]
	[InlineData(AllButtons.RateButton_Upgrades, true, true)]
	[InlineData(AllButtons.LaterButton_Upgrades, false, false)]
	[InlineData(AllButtons.NeverButton_Upgrades, false, true)]
	public void ButtonsCloseThePopup(AllButtons button, bool opensStore, bool neverAgain)
	{
		BootIntoGarage();
		OpenRatePopup();
		Click(button);
		Until(() => !GameObject.Find("Rate_Popup"), "the popup closed");
		// Only Rate opens the store address; Later and Never open none.
		Assert.Equal(opensStore ? new[] { "market://details?id=com.qualelix.trucksform" } : new string[0], Application.openedURLs);
		// Rate and Never both set neveShowRate; Later leaves it false.
		Assert.Equal(neverAgain, Saved().neveShowRate);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void TextIsTypedPieceByPiece()
	{
		BootIntoGarage();
		// The text box holds one line of about twenty characters: the text comes in several pieces.
		TextMesh text = ((GameObject)Resources.Load("Popups/Rate_Popup")).GetComponent<RatePopup>().storyText;
		// The box is changed on the prefab, so the popup opened after it gets the narrow box.
		text.GetComponent<BoxCollider>().size = new Vector3(1f, 0.1f, 1f);
		text = OpenRatePopup().GetComponent<RatePopup>().storyText;
		Assert.StartsWith("Do", text.text);
		Until(() => text.text == "Do you like the", "the first piece typed");
		// A typed piece stays a while, then the next one is typed in its place.
		PlayerLoop.Run(1.5f);
		Assert.Equal("Do you like the", text.text);
		Until(() => text.text == "game? Please take a", "the second piece typed");
		Until(() => text.text == "moment to rate it.", "the last piece typed");
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void WhilePausedOnlyTheFrameTypewriterTypes()
	{
		// With time stopped, the time-based typewriter stays at its first letter. The frame-based
		// one has three letters after 4 frames and the whole word after 200.
		Time.timeScale = 0f;
		TextMesh byTime = Child<TextMesh>(null, "ByTime"), byFrames = Child<TextMesh>(null, "ByFrames");
		byTime.gameObject.AddComponent<RetroPrinterScriptBasic>().StartWriteText(new List<string> { "Paused" });
		byFrames.gameObject.AddComponent<RetroPrinterScriptBasicUsingFrames>().StartWriteText(new List<string> { "Paused" });
		Frames(4);
		Assert.Equal("P", byTime.text);
		Assert.Equal("Pau", byFrames.text);
		Frames(200);
		Assert.Equal("P", byTime.text);
		Assert.Equal("Paused", byFrames.text);
	}
}
