/*
 * Handles title screen clicks, the title animations and the Escape key. Play and settings load
 * their menus. Play, settings and reward all reverse the logo animation and turn off this view.
 * Enabling the view plays the intro once per run and starts the logo and its own animation, and
 * Update opens an exit popup when Escape is pressed.
 */
using UnityEngine;

public class TitleScreenView : GenericMenuInterfaceView
{
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if (button.name == AllButtons.PlayButton_TitleScreen.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			menuController.LoadMenu(MenuInterfaces.Upgrades1, gameObject);
            // Find looks up the logo by name on every click and only finds an active object.
            GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
			DisableGenericInterfaceView();
		}
		if (button.name == AllButtons.SettingsButton_TitleScreen.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			menuController.LoadMenu(MenuInterfaces.Settings, gameObject);
            GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
			DisableGenericInterfaceView();
		}
		// Reward plays feedback and disables the view but loads no menu.
		if (button.name == AllButtons.RewardButton_TitleScreen.ToString())
		{
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
			Debug.Log("Reward");
            GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
			DisableGenericInterfaceView();
		}
		if (button.name.Equals(AllButtons.BackButton_TitleScreen.ToString()))
		{
			// The using blocks dispose both JNI wrappers after the call on the current Android
			// activity.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("MoreGames");
				}
			}
		}
	}

	public override void EnableGenericInterfaceView()
	{
		base.EnableGenericInterfaceView();

		// firstRun is static, so the intro plays on the first enable only, not when the player
		// returns to this screen.
		if (GameManager.firstRun == false)
		{
			GameManager.firstRun = true;
			menuController.StartAnimation(AnimTriggers.StartIntro);
		}
        GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("StartLogo");
		gameObject.GetComponent<Animator>().SetTrigger("StartAnimation");
	}

	public override void Update()
	{
		base.Update();

		// Find returns null for a popup that is inactive or missing. While the popup is open, a
		// second Escape therefore does nothing.
		if (Input.GetKeyDown(KeyCode.Escape) && !GameObject.Find("ExitConfirmation_Popup"))
		{
			correspondingController.LoadPopup(PopupNames.ExitConfirmation_Popup.ToString(), gameObject);
			menuController.StartAnimation(AnimTriggers.StartIntroReverse);
            GameObject.Find("Logo_Trucksform_2").GetComponent<Animator>().SetTrigger("ReverseLogo");
		}
	}
	}
