/*
 * Settings menu view that turns clicks on named buttons into quality, language, credits and back
 * actions through its SettingsController and the shared managers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsView : GenericMenuInterfaceView
{
    private SettingsController settingsController;

    public override void Start()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so if
        // SettingsController is already on the object it is set before base.Start; otherwise it is
        // polled each frame.
        StartCoroutine(InitializeSettingsView());
        base.Start();
    }

    IEnumerator InitializeSettingsView()
    {
        settingsController = gameObject.GetComponent<SettingsController>();

        while (settingsController == null)
        {
            settingsController = gameObject.GetComponent<SettingsController>();
            yield return null;
        }
    }

    /// <summary>
    /// Compares the button name against each known button in turn; ClearData only plays a click
    /// sound. Back and Credits disable this view after starting the next menu or scene.
    /// </summary>
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);
        if (button.name == AllButtons.QL1.ToString())
        {
            GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
            settingsController.SetLowQuality();
        }
        if (button.name == AllButtons.QL2.ToString())
        {
            GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
            settingsController.SetHighQuality();
        }
        if (button.name == AllButtons.NextLanguage_Settings.ToString())
        {
            print("CheckLanguage");
            GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
            settingsController.ChangeLanguage(1);
        }
        if (button.name == AllButtons.BackButton_Menu.ToString())
        {
            GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
            menuController.LoadMenu(MenuInterfaces.TitleScreen, gameObject, 1.0f);
            DisableGenericInterfaceView();
        }
        if (button.name == AllButtons.ClearData.ToString())
        {
            GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonBig_Click);
        }
        if (button.name == AllButtons.Credits_Settings.ToString())
        {
            GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.Credits.ToString(), true, LoadingDirection.Default);
            DisableGenericInterfaceView();
        }
    }
}
