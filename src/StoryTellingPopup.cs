/*
 * Story popup that picks a narrative from progress. Once its text object exists, it waits a
 * second, reads the last playable level's pack, and loads that pack's story text and voice-over,
 * or loads the game-complete text when the game is done. In English the voice-over plays as a
 * special sound. The text is typed on the frame-based printer when the object name contains Level
 * and on the basic printer otherwise, and the music drops to a third. Closing stops the coroutine
 * and restores the volume captured in Start, and after the game is done it also loads the next
 * scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 
 * 
 * ENUMERATIONS
 * 
 * 
 * 
 */

public class StoryTellingPopup : GenericPopup
{
	/**
	 * 
	 * 
	 * PRIVATE VARIABLES
	 * 
	 * 
	 * 
	 */
	private TextMesh storyText;
	private CurrentLevelProperties currentLevelPropetries;
	private List<string> textList;
	private SpecialSounds specialSound;
	private SoundNames voiceOver;
	
	private float soundVolume;

	/**
	 * 
	 * 
	 * EXECUTION
	 * 
	 * 
	 * 
	 */
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start()
	{
		base.Start();
		// Kept from the start, so a close before the music is lowered restores what it was.
		soundVolume = GameManager.Instance.GetSoundManager().GetMusicVolume();
		StartCoroutine(InitalizeText());

		// In the level variant, once the player has chosen never to be asked again, the scene's
		// RateButton object is destroyed. GameObject.Find returns only active objects.
		if (gameObject.name.Contains("Level") && GameManager.Instance.GetGameStatus().savedProperties.neveShowRate)
		{
			Destroy(GameObject.Find("RateButton"));
		}
	}
	
	/// <summary>
	/// Initalizes the text.
	/// </summary>
	/// <returns>The text.</returns>
	IEnumerator InitalizeText()
	{
		storyText = GeneralFunctions.FindComponent<TextMesh>("StoryPopupText");

		// Polls once per frame until the text object exists, logging an error on every frame it is
		// still missing.
		while(storyText == null)
		{
			storyText = GeneralFunctions.FindComponent<TextMesh>("StoryPopupText");
			Debug.LogError("STORY Not Found");
			yield return null;
		}

		if(!GameManager.Instance.GetGameStatus().gameDone)
		{
			// Only the progress path waits this second. The game-complete path continues at once.
			yield return new WaitForSeconds(1f);

			currentLevelPropetries = GameManager.Instance.GetGameStatus().DetermineLastPlayableLevel();
			
			// Packs 0 to 4 map to stories 1 to 5. Any other pack leaves textList null and
			// voiceOver at its default, and both are still used below.
			if(currentLevelPropetries.currentPack == 0)
			{
				textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack1StoryPopup_id.ToString(), storyText);
				voiceOver = SoundNames.VO_Story1;
			}
			if(currentLevelPropetries.currentPack == 1)
			{
				textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack2StoryPopup_id.ToString(), storyText);
				voiceOver = SoundNames.VO_Story2;
			}
			if(currentLevelPropetries.currentPack == 2)
			{
				textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack3StoryPopup_id.ToString(), storyText);
				voiceOver = SoundNames.VO_Story3;
			}
			if(currentLevelPropetries.currentPack == 3)
			{
				textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack4StoryPopup_id.ToString(), storyText);
				voiceOver = SoundNames.VO_Story4;
			}
			if(currentLevelPropetries.currentPack == 4)
			{
				textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.pack5StoryPopup_id.ToString(), storyText);
				voiceOver = SoundNames.VO_Story5;
			}
		}
		else
		{
			textList = GameManager.Instance.GetTextmanager().GetTextToMatchColliderTypeWriter(TextIds.gameCompleteStoryPopup_id.ToString(), storyText);
			voiceOver = SoundNames.VO_Story6;
		}


		// The voice-over plays only in English. Other languages leave specialSound null, which the
		// close handler checks.
		if(TextManager.currentLanguage == SuportedLanguages.EN)
		{
			specialSound = new SpecialSounds(voiceOver, null);
			GameManager.Instance.GetSoundManager().AddSpecialSound(specialSound, false);
		}

		if(gameObject.name.Contains("Level"))
		{
			storyText.gameObject.GetComponent<RetroPrinterScriptBasicUsingFrames>().StartWriteText(textList);
		}
		else
		{
			storyText.gameObject.GetComponent<RetroPrinterScriptBasic>().StartWriteText(textList);
		}
		// For example, a music volume of 0.9 becomes 0.3 while the story shows, and ClosePopup
		// restores the 0.9 captured in Start.
		GameManager.Instance.GetSoundManager().SetMusicVolume(soundVolume / 3);

	}

	/// <summary>
	/// Performs the click actions.
	/// </summary>
	/// <param name="button">Button.</param>
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if (button.name == AllButtons.CloseButton_StoryPopup.ToString()) 
		{

			// Destroying the audio source cuts off the voice-over if it is still playing.
			if(specialSound != null)
			{
				Destroy(specialSound.audioSource);
			}

			// After the game is done, the next game scene is requested and the popup is disabled
			// before the normal close runs.
			if(GameManager.Instance.GetGameStatus().gameDone)
			{
				LevelController.Instance.LoadNextGameScene();
				DisablePopup();
			}

			ClosePopup();
		}
	}

	public override void ClosePopup ()
	{
		// A text still waiting to start would lower the music after the close.
		StopAllCoroutines();
		// Restores the value from Start whether or not InitalizeText had already lowered it.
		GameManager.Instance.GetSoundManager().SetMusicVolume(soundVolume);
		base.ClosePopup();
	}
}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
