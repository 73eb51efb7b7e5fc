/*
 * Drives the second upgrades menu, which switches between upgrade and skin panels, buys upgrades
 * or skins, and opens the shop panel. Most of the work goes to an Upgrades2Controller on the same
 * object. Static flags and button references are shared with other views: ShopView relabels the
 * quick button through them, and the tutorial flags stop the view and its clicks from being
 * re-enabled while a tutorial is pending. Upgrade, cancel and buy clicks start a 1.5 second mask
 * during which every click is dropped before the base handler runs. All other clicks are checked
 * against each condition without else.
 */
using System.Collections;
using UnityEngine;

public class Upgrades2View : GenericMenuInterfaceView
{
    /// <summary>
    /// While either tutorial flag is true, the two Enable overrides below do nothing.
    /// </summary>
    public static bool showSkinsTutorial = false;
    public static bool showUpgradesTutorial;

    Upgrades2Controller upgradesController;
    /// <summary>
    /// Static, assigned in Start and read by ShopView; it is null until this view has started.
    /// </summary>
    public static GameObject QuickButtonText;
    public static GameObject QuickButton_Upgrades2;
    GameObject upBtn1;
    GameObject upBtn2;

    public override void Start()
    {
        base.Start();
        // Find returns only active objects, so both must be active when Start runs or they stay
        // null.
        QuickButtonText = GameObject.Find("QuickButtonText");
        QuickButton_Upgrades2 = GameObject.Find("QuickButton_Upgrades2");
        upgradesController = gameObject.GetComponent<Upgrades2Controller>();
    }

    /// <summary>
    /// Runs after the interface loads, so each tutorial shows on the finished panel. If both flags
    /// are set, both tutorials show.
    /// </summary>
    public override void AllWasLoaded(string currentInterface)
    {
        base.AllWasLoaded(currentInterface);
        if (showSkinsTutorial)
        {
            upgradesController.ShowSkinTutorial();
        }
        if (showUpgradesTutorial)
        {
            upgradesController.ShowUpgradeTutorial();
        }
    }

    public override void EnableGenericInterfaceView()
    {
        if (!(showSkinsTutorial || showUpgradesTutorial))
        {
            base.EnableGenericInterfaceView();
        }
    }

    public override void EnableGenericInterfaceClicks()
    {
        if (!(showSkinsTutorial || showUpgradesTutorial))
        {
            base.EnableGenericInterfaceClicks();
        }
    }

    /// <summary>
    /// Shares isDisable through the static field on Upgrades2Controller; PerformClickActions drops
    /// clicks while it is true.
    /// </summary>
    IEnumerator ShowMask()
    {
        Upgrades2Controller.isDisable = true;
        yield return new WaitForSeconds(1.5f);
        Upgrades2Controller.isDisable = false;
    }

    public override void PerformClickActions(GameObject button)
    {
        // Returns before the base handling too, so no part of the click runs during the mask.
        if (Upgrades2Controller.isDisable == true)
            return;
        base.PerformClickActions(button);

        if (button.name == AllButtons.BackButton_Menu.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Back);
            upgradesController.BackButtonPressed();
        }
        if (button.name == AllButtons.NextButton_Upgrades2.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            upgradesController.NextButtonPressed();
        }
        if (button.name == AllButtons.QuickButton_Upgrades2.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            DisableGenericInterfaceView();
            upgradesController.QuickButtonPressed();
        }
        if (button.name == AllButtons.SkinsButton_Upgrades2.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            upgradesController.ShowSkins();
        }
        if (button.name == AllButtons.UpgradesButton_Upgrades2.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Small);
            upgradesController.ShowUpgrades();
        }
        // Substring match on the name: "UpgradesButton_Upgrades2" does not match because an "s"
        // separates Upgrade and Button. The controller also gets the grandparent's name, so the
        // button must sit two levels under the object that names the upgrade.
        if (button.name.Contains("UpgradeButton"))
        {
            StartCoroutine(ShowMask());
            upgradesController.UpgradeTruck(button.name, button.transform.parent.parent.name);
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_ButtonPlus_Click);
        }
        if (button.name == AllButtons.NextCarButton_Upgrades.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Arrow);
            upgradesController.ChangeTruck(1);
        }
        if (button.name == AllButtons.PreviousCarButton_Upgrades.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Arrow);
            upgradesController.ChangeTruck(-1);
        }
        if (button.name == AllButtons.CancelButton_BG.ToString())
        {
            StartCoroutine(ShowMask());
            upgradesController.CancelUpgrade();
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_ButtonSmallCancel_Click);
        }
        if (button.name == AllButtons.BuyButton_BG.ToString())
        {
            StartCoroutine(ShowMask());
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_ButtonSmallBuy_Click);
            // With no skin prefab manager, the purchase goes to BuyCom. Otherwise skins numbered 2
            // or less are bought directly, and higher skins set purchase type 18 and open the
            // confirm popup; for example, currentSkin 3 opens the popup.
            if (upgradesController.skinesPrefabManager == null)
            {
                upgradesController.BuyCom();
            }
            else if (upgradesController.currentSkin <= 2)
            {
                upgradesController.BuySkinUpgrade();
            }
            else
            {
                ShopController.PurchaseType = 18;
                correspondingController.LoadPopup(PopupNames.Confirm_Popup.ToString(), gameObject);
            }
        }
        // Likewise "SkinsButton_Upgrades2" does not contain "SkinButton", so the skins tab never
        // reaches this branch.
        if (button.name.Contains("SkinButton"))
        {
            // Clicks stay off after a skin is chosen until the view is re-enabled; while a
            // tutorial flag is set, EnableGenericInterfaceClicks keeps them off.
            DisableGenericInterfaceClicks();
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Skins_SelectSkin);
            // Expects a name like "SkinButton_3". A name with no '_' throws on [1], and a
            // non-numeric part leaves skinIndex at 0, which selects skin 0.
            int skinIndex;
            int.TryParse(button.name.Split('_')[1], out skinIndex);
            upgradesController.SetSkin(skinIndex);
        }
        if (button.name == AllButtons.Normal_0_Trans_Button.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
            upgradesController.TruckButtonClicked(button.name);
        }
        if (button.name == AllButtons.Helicopter_3_Trans_Button.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
            upgradesController.TruckButtonClicked(button.name);
        }
        if (button.name == AllButtons.Drill_2_Trans_Button.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
            upgradesController.TruckButtonClicked(button.name);
        }
        if (button.name == AllButtons.Gun_1_Trans_Button.ToString())
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Buttons_Square);
            upgradesController.TruckButtonClicked(button.name);
        }

        // Both buttons hide the quick button and its label before the shop panel shows; ShopView's
        // navigation branches make them active again.
        if (button.name == AllButtons.Rech_Button_Upgrades2.ToString())
        {
            QuickButtonText.SetActive(false);
            QuickButton_Upgrades2.SetActive(false);
            upgradesController.ShowShopPanel();
        }
        if (button.name == AllButtons.ShopButton_Upgrades.ToString())
        {
            QuickButtonText.SetActive(false);
            QuickButton_Upgrades2.SetActive(false);
            upgradesController.ShowShopPanel();
        }
    }
}
