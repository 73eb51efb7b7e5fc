/*
 * Runs the second upgrades menu: previewing and buying upgrade and colour combinations for the
 * selected car transform, switching to a skins view, changing cars, and leaving for other menus. A
 * purchase flow starts a car transform. Its completion callback applies the preview, a
 * confirmation object appears one second later, and BuyUpgrade or CancelUpgrade either saves the
 * choice or restores the snapshot taken before the preview. The presence of buyConfirmation marks
 * a pending purchase, and the presence of skinsPrefab marks the skins view; most handlers branch
 * on these two. Steps that follow an animation are chained through Invoke delays of about one
 * second, and one-shot TransformController event handlers unsubscribe themselves.
 */
using UnityEngine;
using System;
using System.Collections;

// managa» interfa·a de update-uri
public class Upgrades2Controller : GenericMenuInterfaceController
{

    /// <summary>
    /// Last skin index clicked in SetSkin; used to index the available-skins array and to look up
    /// skin price and name.
    /// </summary>
    internal int currentSkin;

    /// <summary>
    /// One cover object per car transform index; ActivateCover shows only the entry whose index
    /// equals MenuCarTransformManager.currentTransform.
    /// </summary>
    public GameObject[] coverGo;

    /// <summary>
    /// Read once in Start: when it is set before this menu loads, Start clears it and opens the
    /// skins view directly.
    /// </summary>
    public static bool showSkinsPrefab = false;

    /// <summary>
    /// Upgrade slot parsed from the clicked button's parent name; 1 highlights the first select
    /// marker and any other value highlights the second.
    /// </summary>
    internal int currentUpgrade;
    internal int currentColor;
    
    public static bool isDisable;
    /// <summary>
    /// Snapshot of the car's saved upgrade, colour and skin, taken before a preview is shown; the
    /// cancel paths restore the car from these values.
    /// </summary>
    private int oldSkin;
    private int oldUpgrade;
    private int oldColor;
    private ITweenAnimation tween;
    private bool firstAnimation;

    /// <summary>
    /// Attached at runtime in Start to the scene object named "PrefabUpgrades", so this menu
    /// expects that object to exist when Start runs.
    /// </summary>
    UpgradesPrefabManager upgradesPrefabManager;
    /// <summary>
    /// Stays null until ActivateSkins assigns it; BuyUpgrade and CancelUpgrade pick the skin path
    /// when it is non-null. After the skins prefab is destroyed, Unity's overloaded == makes the
    /// reference compare as null again.
    /// </summary>
    public SkinsPrefabManager skinesPrefabManager;
    /// <summary>
    /// Non-null while a purchase is pending; ChangeTruck, TruckButtonClicked, BackButtonPressed,
    /// SetSkin and ShowShopPanel all branch on it.
    /// </summary>
    public GameObject buyConfirmation;
    CarUpgrade carUpgradeForPrice;
    /// <summary>
    /// Set just before a car transform so the next completion handler fires the wheel update once,
    /// then clears it.
    /// </summary>
    private bool requestUpdateWheel;
    /// <summary>
    /// Non-null only while the skins view is open; updateQuickIcon and QuickButtonPressed choose
    /// skin or level behaviour from it.
    /// </summary>
    private GameObject skinsPrefab;

    private GameStatus gameStatus;

    /// <summary>
    /// Price shown in the current confirmation; BuyCom and BuySkinUpgrade charge this value later,
    /// so it must be set before either runs.
    /// </summary>
    int upgradePrice;

    public override void Start()
    {
        base.Start();

        gameObject.AddComponent<Upgrades2View>();
        // Shows the cover for the car that is current on entry, before any transform starts.
        ActivateCover();
        upgradesPrefabManager = GameObject.Find("PrefabUpgrades").AddComponent<UpgradesPrefabManager>();
        Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound(SoundNames.U2_Music, true, true);
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        carUpgradeForPrice = gameStatus.GetCarUpgrade(MenuCarTransformManager.currentTransform);

        Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameUpgrades_id, false);

        // The flag is cleared so the next entry opens the upgrades view by default; the upgrades
        // prefab stays hidden until ActivateUpgrades re-enables it.
        if (showSkinsPrefab)
        {
            showSkinsPrefab = false;
            upgradesPrefabManager.gameObject.SetActive(false);
            
            ShowSkins();
        }
        // The quick button and its text are hidden when the current car is maxed and shown
        // otherwise; Delay, BuyDone and changeQuickLock repeat this same check.
        if (Singleton<GameManager>.Instance.GetGameStatus().isMaxByCurrentCar(MenuCarTransformManager.currentTransform))
        {
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(false);
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(false);
        }
        else
        {
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(true);
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(true);
        }
    }

    //function executed when we want to upgrade the truck
    public void UpgradeTruck(string name,string parentName)
    {
        
        print("Name " + name + "parent name" + parentName);
        // Set before the transform so that PerformUpgrade triggers exactly one wheel update when
        // the reverse animation completes.
        requestUpdateWheel = true;
        // Expects a name with an underscore, for example "Upgrade_2", which gives 2. A name with
        // no underscore makes Split('_')[1] throw, and a non-numeric suffix makes TryParse output
        // 0.
        int.TryParse(parentName.Split('_')[1], out currentUpgrade);
        if (currentUpgrade == -1)
        {
            Debug.LogError("Redenumeste butonul de currentUpgrade");
        }

        if (currentUpgrade == 1)
        {
            upgradesPrefabManager.ActivateSelect1();
        }
        else
        {
            upgradesPrefabManager.ActivateSelect2();
        }

        // The colour index comes from the clicked button's own name in the same "prefix_number"
        // form; for example "Color_3" gives 3.
        int.TryParse(name.Split('_')[1], out currentColor);
        if (currentColor == -1)
        {
            Debug.LogError("Redenumeste butonul de currentColor");
        }
        // Captured before StartTransform applies the preview, so CancelUpgrade and ShowShopPanel
        // can put the car back to what was saved.
        oldUpgrade = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentUpgrade;
        oldColor = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentColor;
        oldSkin = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentSkin;

        print("CurrentCar " + MenuCarTransformManager.currentTransform + " currentUpgrade  " + currentUpgrade + " old " + oldUpgrade + " currentColour " + currentColor + " old " + oldColor);
        
        // Subscribed before StartTransform so the reverse-complete event cannot fire before the
        // handler is attached; PerformUpgrade removes itself, so it runs once per click.
        TransformController.onCarAnimationReverseComplete += PerformUpgrade;
        Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
        if (Singleton<MenuController>.Instance.upgradesMenu)
            Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("ReverseAnimation");

        // Colliders stay off while the confirmation is pending, so a second upgrade button cannot
        // start another preview.
        upgradesPrefabManager.DisableColliders();

        // The one-second delay lets the reverse animations finish before the confirmation object
        // is created.
        Invoke("InstantiateUpgradePrefab", 1f);
    }
    //function called so we know we can start the animation upgrade
    void PerformUpgrade(int currentTransform, int oldTransform)
    {
        // Unsubscribing first keeps later transforms, such as a car change, from reapplying this
        // preview.
        TransformController.onCarAnimationReverseComplete -= PerformUpgrade;
        // Shows the selected upgrade and colour on the menu car without saving them. As in every
        // upgrade-only call here, -1 is passed for the skin argument, while the skin paths pass a
        // real index.
        Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, currentUpgrade, currentColor,-1);

        if(requestUpdateWheel)
        {
            requestUpdateWheel = false;
            WheelComponentMenu.TriggerUpdateWheelEvent();
        }
    }

    //instantiem butonul pentru confirmarea cumpararii upgradului
    void InstantiateUpgradePrefab()
    {
        // Builds the confirmation and sets upgradePrice. The third argument is true when the price
        // exceeds total coins; for example, price 500 with 300 coins passes true. The component is
        // only added when no UpgradesConfirmation instance exists yet.
        buyConfirmation = Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Upgrades2_Preview)) as GameObject;
        upgradePrice = gameStatus.getUpgradePrice(MenuCarTransformManager.currentTransform, currentUpgrade, currentColor);
        String text = gameStatus.GetUpgradeText(MenuCarTransformManager.currentTransform, currentUpgrade, currentColor);
        if (upgradePrice > gameStatus.GetTotalCoins())
        {
            if (UpgradesConfirmation.instance == null)
                buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(), text, true,0);
            
        }
        else
        {
            if (UpgradesConfirmation.instance == null)
                buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(), text, false,0);
        }
    }

    //cumperea upgradului
    public void BuyCom()
    {
        // This check leaves the purchase when coins are short. A price of -1 always passes, since
        // any coin total of zero or more is at least -1, and it is charged as 0 below.
        if (gameStatus.savedProperties.coinsGlobal < upgradePrice) return;
        CurrentLevelProperties lastLevel = gameStatus.DetermineLastPlayableLevel();
        buyConfirmation.GetComponent<UpgradesConfirmation>().DestroyArrow();
        Debug.Log("buy upgrades" + currentUpgrade + " " + currentColor);

        // The logged string has the form "<transform>_Upgrade1.3:Pack0_World1_Level4", built from
        // the selected upgrade and colour and the last playable level.
        Debug.Log((CarTransforms)MenuCarTransformManager.currentTransform + "_Upgrade" + currentUpgrade + "." + currentColor + ":Pack" + lastLevel.currentPack + "_World" + lastLevel.currentWorld + "_Level" + lastLevel.currentLevel);
        string key = ((CarTransforms)MenuCarTransformManager.currentTransform + "_Upgrade" + currentUpgrade + "." + currentColor + ":Pack" + lastLevel.currentPack + "_World" + lastLevel.currentWorld + "_Level" + lastLevel.currentLevel);
        // Coins are deducted immediately below, while BuyDone saves the upgrade one second later,
        // after the confirmation's reverse animation.
        buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
        Invoke("BuyDone", 1f);
        upgradesPrefabManager.DeactivateSelect();
        if (upgradePrice == -1)
        {
            upgradePrice = 0;
        }
        gameStatus.BuyWithCoins(upgradePrice);
        Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(true);
    }

    /// <summary>
    /// Coroutine that waits one second and then applies the same maxed-car visibility rule to the
    /// quick button as Start.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        if (Singleton<GameManager>.Instance.GetGameStatus().isMaxByCurrentCar(MenuCarTransformManager.currentTransform))
        {
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(false);
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(false);
        }
        else
        {
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(true);
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(true);
        }
    }

	//functia pentru cumperarea upgradului de skin
    public void BuySkinUpgrade()
    {
        // Unlike the upgrade path, the skin is saved to game status at once; SkinBuyDone only
        // rebuilds the view and destroys the confirmation a second later.
        Invoke("SkinBuyDone", 1f);
        buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
        Singleton<GameManager>.Instance.GetGameStatus().SetCurrentSkin(currentSkin);
        skinesPrefabManager.ChankeSkinButtonStates(true);

        // Coins are deducted only for skin indices 0 to 2; for example, currentSkin 4 is saved
        // without any call to BuyWithCoins.
        if(currentSkin <= 2)
        {
            gameStatus.BuyWithCoins(upgradePrice);
        }

        Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(true);
    }
    //apelam functia corepunzatoare
    public void BuyUpgrade() 
    {
        // A null skins manager means the upgrades view is active, so the upgrade purchase runs;
        // otherwise the skin purchase runs.
        if (skinesPrefabManager == null)
        {
            BuyCom();
        }
        else
        {
            BuySkinUpgrade();
        }
    }

    //functie pentru a anula upgradul si a reveni la pozitia initiala
    public void CancelUpgrade() 
    {
        // Upgrade path: the preview is reverted through PerformReverseUpgrade after the car's
        // reverse animation, and BuyCancel tears down the confirmation after one second. The skin
        // path instead lets SkinBuyCancel restore oldSkin.
        if (skinesPrefabManager == null)
        {

            requestUpdateWheel = true;

            Debug.Log("Cancel upgrades");

            // The GetComponent check covers confirmations created while another
            // UpgradesConfirmation instance already existed, where the component was never added.
            if (buyConfirmation != null && buyConfirmation.GetComponent<UpgradesConfirmation>() != null)
            {
                buyConfirmation.GetComponent<UpgradesConfirmation>().DestroyArrow();
                buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            }
            TransformController.onCarAnimationReverseComplete += PerformReverseUpgrade;
            Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
            Invoke("BuyCancel", 1f);
            upgradesPrefabManager.DeactivateSelect();

        }
        else
        {
            Invoke("SkinBuyCancel", 1f);
            if (buyConfirmation != null)
            {
                buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            }
            skinesPrefabManager.ChankeSkinButtonStates(true);
        }
        // At 2.2 seconds this runs after the one-second teardown, so the quick button reflects the
        // restored state.
        Invoke("updateQuickIcon", 2.2f);
    }
    void PerformReverseUpgrade(int currentTransform, int oldTransform)
    {
        // Restores the snapshot taken in UpgradeTruck and rebuilds the upgrade buttons, then fires
        // the wheel update that CancelUpgrade requested.
        TransformController.onCarAnimationReverseComplete -= PerformReverseUpgrade;

        Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, -1);
        upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);

        if (requestUpdateWheel)
        {
            requestUpdateWheel = false;
            WheelComponentMenu.TriggerUpdateWheelEvent();
        }
    }

	//intra aici daca se poate cumpara upgradul
    void BuyDone()
    {
        // Its int argument is ignored; calling it also removes any pending onCarAnimationComplete
        // subscription of EnableClick.
        EnableClick(0);
        // This is the only place here that saves an upgrade and colour. Before it runs, the choice
        // exists only as a preview on the menu car.
        Singleton<GameManager>.Instance.GetGameStatus().SetCarUpgrade(MenuCarTransformManager.currentTransform, currentUpgrade, currentColor);
        upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);
        Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
        Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_UpgradeConfirmation, false);
        // Destroying the confirmation ends the pending state that other handlers test through
        // buyConfirmation.
        Destroy(buyConfirmation);

        if (Singleton<GameManager>.Instance.GetGameStatus().isMaxByCurrentCar(MenuCarTransformManager.currentTransform))
        {
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(false);
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(false);
        }
        else
        {
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(true);
            Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(true);
        }
    }
	
	//anuleaza cumpararea upgradului
    void BuyCancel()
    {
        // Undoes only the menu state; the car itself is restored separately by
        // PerformReverseUpgrade.
        EnableClick(0);
        Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
        Destroy(buyConfirmation);
    }


    //--SKINS--

	//setare skin in functie de numarul pozitiei pe care sa ma aflu
    public void SetSkin(int skinClicked)
    {

        // The snapshot is taken only when no confirmation is open. Clicking several paid skins in
        // a row therefore keeps the originally saved skin as the revert target.
        if(buyConfirmation==null)
        {
            oldUpgrade = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentUpgrade;
            oldColor = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentColor;
            oldSkin = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform).currentSkin;
        }

        currentSkin = skinClicked;
        // The array is indexed by the clicked skin, so an index beyond its length throws. An entry
        // of 0 applies the skin at once, and any other value goes through the purchase
        // confirmation.
        int[] skins = Singleton<GameManager>.Instance.GetGameStatus().GetAvailableSkins();

        skinesPrefabManager.ChangeCurrentSkin(currentSkin);

        // The clicked skin is previewed on the car before the code decides whether it needs
        // buying.
        Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, currentSkin);

        //daca skinul nu e super apasa pe butonul cancel
        if (skins[currentSkin] == 0)
        {
            // Moving oldSkin to the applied skin means a later cancel restores this skin rather
            // than the earlier one.
            oldSkin = currentSkin;
            Singleton<GameManager>.Instance.GetGameStatus().SetCurrentSkin(currentSkin);

            // An open confirmation from a previously clicked paid skin is closed, because the free
            // skin needs no purchase.
            if (buyConfirmation != null)
            {
                CancelUpgrade();
            }
            else
            {
                print("enable interface clicks");
                EnableClick(0);
            }
            
        }
        else
        {
            // On the first paid click, the menu found by its instance name plays its reverse
            // animation, and the confirmation is built after one second. Later paid clicks reuse
            // the open confirmation with a new price and text.
            if (buyConfirmation == null)
            {
                GameObject.Find("Upgrades2_Menu(Clone)").GetComponent<Animator>().SetTrigger("ReverseAnimation");
                Invoke("InstantiateSkinsUpgradePrefab", 1f);
            }
            else
            {
                upgradePrice = gameStatus.GetSkinPrice(currentSkin);
                String text = gameStatus.GetSkinName(currentSkin);
                if (upgradePrice > gameStatus.GetTotalCoins())
                {
                    buyConfirmation.GetComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(), text, true, currentSkin);
                }
                else
                {
                    buyConfirmation.GetComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(), text, false, currentSkin);
                }
                EnableClick(0);
            }
        }
    }


    /// <summary>
    /// Skin counterpart of InstantiateUpgradePrefab: the price comes from GetSkinPrice, and the
    /// affordability flag follows the same rule. Clicks are re-enabled once the confirmation is
    /// built.
    /// </summary>
    void InstantiateSkinsUpgradePrefab()
    {
        buyConfirmation = Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Upgrades2_Preview)) as GameObject;
        upgradePrice = gameStatus.GetSkinPrice(currentSkin);
        String text = gameStatus.GetSkinName(currentSkin);
        if (upgradePrice > gameStatus.GetTotalCoins())
        {
            if(UpgradesConfirmation.instance==null)
                buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(), text, true, currentSkin);
        }
        else
        {
            if (UpgradesConfirmation.instance == null)
                buyConfirmation.AddComponent<UpgradesConfirmation>().InstantiateConfirmationPrefab(upgradePrice.ToString(), text, false, currentSkin);
        }

        EnableClick(0);
    }



    void SkinBuyDone()
    {
        EnableClick(0);
        // Rebuilds the skin buttons from the availability array reread after SetCurrentSkin, so
        // the bought skin shows its new state.
        skinesPrefabManager.InitializeSkinsPrefab(currentSkin, Singleton<GameManager>.Instance.GetGameStatus().GetAvailableSkins());
        Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
        Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Skins_SkinConfirmation, false);
        Destroy(buyConfirmation);
    }

    void SkinBuyCancel()
    {

        EnableClick(0);
        Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
        // Restores both the skin selection in the skins prefab and the skin shown on the car to
        // oldSkin.
        skinesPrefabManager.ChangeCurrentSkin(oldSkin);
        Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, oldSkin);
        Destroy(buyConfirmation);
    }

    public void ShowSkins()
    {
        // Does nothing while the skins view already exists. Clicks stay disabled during the car
        // animation until ActivateSkins re-enables them a second later.
        if (skinsPrefab == null)
        {
            if (correspondingView)
            {
                correspondingView.DisableGenericInterfaceClicks();
            }
            gameObject.GetComponent<Animator>().SetTrigger("ChangeCarTrigger");
            Invoke("ActivateSkins", 1f);
        }
    }

    /// <summary>
    /// Assigning skinesPrefabManager switches BuyUpgrade and CancelUpgrade to their skin paths. The
    /// quick icon is refreshed now and again after the one-second animation.
    /// </summary>
    void ActivateSkins()
    {
        correspondingView.EnableGenericInterfaceClicks();
        skinsPrefab = Instantiate(Resources.Load("MenuInterfaces/" + MenuInterfaces.Skins)) as GameObject;
        skinesPrefabManager = skinsPrefab.GetComponent<SkinsPrefabManager>();
        updateQuickIcon();
        Invoke("updateQuickIcon", 1f);
    }

    public void ShowUpgrades()
    {
        // Does nothing unless the skins view is open; ActivateUpgrades finishes the switch after
        // the skins prefab's reverse animation.
        if (skinsPrefab != null)
        {
            correspondingView.DisableGenericInterfaceClicks();
            skinesPrefabManager.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            Invoke("ActivateUpgrades", 1f);
        }
    }

    void ActivateUpgrades()
    {
        correspondingView.EnableGenericInterfaceClicks();
        upgradesPrefabManager.gameObject.SetActive(true);
        gameObject.GetComponent<Animator>().SetTrigger("ReturnCarTrigger");
        // Destroying the skins prefab makes skinsPrefab and skinesPrefabManager test as null,
        // which returns the upgrade paths to use.
        Destroy(skinsPrefab);
        updateQuickIcon();
        Invoke("updateQuickIcon", 1f);
    }

    public void BackButtonPressed()
    {
        print("BACK"+buyConfirmation);
        // With no pending purchase, the menu leaves for Upgrades1. With a pending purchase, the
        // press only cancels it and the menu stays.
        if (buyConfirmation == null)
        {
            if (Singleton<MenuController>.Instance.upgradesMenu) Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            if(skinsPrefab)
            {
                skinsPrefab.GetComponent<Animator>().SetTrigger("ReverseAnimation");
                Destroy(skinsPrefab, 1f);
            }
            correspondingView.DisableGenericInterfaceView();
            menuController.LoadMenu(MenuInterfaces.Upgrades1, gameObject, 1);
        }
        else
        {
            CancelUpgrade();    
        }
        Invoke("updateQuickIcon", 2f);
    }


    /// <summary>
    /// The mode comes from the skins view's presence: 1 means skins and 0 means levels.
    /// </summary>
    void updateQuickIcon()
    {
        if(skinsPrefab!=null)
        {
            changeQuickLock(1);
        }
        else
        {
            changeQuickLock(0);
        }
    }

    /// <summary>
    /// Mode 0 uses the "quick_id" text and hides the quick button for a maxed car. Mode 1 uses the
    /// "quick_idd" text and hides it when every skin is unlocked.
    /// </summary>
    void changeQuickLock(int type) //0-level 1-skins
    {
        TextMesh mesh = Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").GetComponent<TextMesh>();
        if (type == 0)
        {
            mesh.text = Singleton<GameManager>.Instance.GetTextmanager().GetText("quick_id");

            if (Singleton<GameManager>.Instance.GetGameStatus().isMaxByCurrentCar(MenuCarTransformManager.currentTransform))
            {
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(false);
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(false);
            }
            else
            {
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(true);
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(true);
            }
        }
        else
        {
            mesh.text = Singleton<GameManager>.Instance.GetTextmanager().GetText("quick_idd");

            if(Singleton<GameManager>.Instance.GetGameStatus().isAllSkinsUnLock())
            {
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(false);
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(false);
            }
            else
            {
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButton_Upgrades2").gameObject.SetActive(true);
                Singleton<MenuController>.Instance.upgradesMenu.transform.Find("CenterElements/QuickSecondUpgrades/QuickButtonText").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The popup opened matches the view: a quick skin popup in the skins view, and a quick level
    /// popup otherwise.
    /// </summary>
    public void QuickButtonPressed()
    {
        if (skinsPrefab == null)
        {
            Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.QuickLevel_Popup.ToString(), gameObject);
        }
        else
        {
            Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.QuickSkin_Popup.ToString(), gameObject);
        }
    }
    /// <summary>
    /// Three cases: skins with a pending purchase revert the skin preview; upgrades with a pending
    /// purchase revert the car at once without waiting for an animation callback; and no pending
    /// purchase goes straight to the Shop.
    /// </summary>
    public void ShowShopPanel()
    {
        correspondingView.DisableGenericInterfaceView();

        if (skinsPrefab)
        {
            Debug.Log("skins prefab");
            skinsPrefab.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            Destroy(skinsPrefab, 1f);
        }
        if (buyConfirmation)
        {
            Debug.Log("buy confirmation");
            buyConfirmation.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("StartAnimation");
            Destroy(buyConfirmation, 1f);

            // In the skins case the Shop loads with argument 1, while the upgrade case below
            // passes 3.
            if (skinsPrefab)
            {
                skinesPrefabManager.ChangeCurrentSkin(oldSkin);
                Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, oldSkin);
                menuController.LoadMenu(MenuInterfaces.Shop, gameObject, 1);
            }
            else
            {

                requestUpdateWheel = true;
                Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);
                Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, -1);
                if (requestUpdateWheel)
                {
                    requestUpdateWheel = false;
                    WheelComponentMenu.TriggerUpdateWheelEvent();
                }
                menuController.LoadMenu(MenuInterfaces.Shop, gameObject, 3);
            }
        }
        else
        {
            menuController.LoadMenu(MenuInterfaces.Shop, gameObject, 1);
        }
    }

    /// <summary>
    /// One-shot reverse-complete handler that restores the saved upgrade and colour, fires a
    /// requested wheel update, and then loads the Shop.
    /// </summary>
    void LoadShopFromBuyMenu(int currentTransform, int oldTransform)
    {
        TransformController.onCarAnimationReverseComplete -= LoadShopFromBuyMenu;

        Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, oldUpgrade, oldColor, -1);

        if (requestUpdateWheel)
        {
            requestUpdateWheel = false;
            WheelComponentMenu.TriggerUpdateWheelEvent();
        }

        menuController.LoadMenu(MenuInterfaces.Shop, gameObject, 1);
    }

    /// <summary>
    /// Transform 0 is started before LevelSelect loads; any open skins view animates out and is
    /// destroyed after one second.
    /// </summary>
    public void NextButtonPressed()
    {
        if (Singleton<MenuController>.Instance.upgradesMenu) Singleton<MenuController>.Instance.upgradesMenu.GetComponent<Animator>().SetTrigger("ReverseAnimation");
        if (skinsPrefab)
        {
            skinsPrefab.GetComponent<Animator>().SetTrigger("ReverseAnimation");
            Destroy(skinsPrefab, 1f);
        }
        Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(0, false);
        menuController.LoadMenu(MenuInterfaces.LevelSelect, gameObject, 1);
        correspondingView.DisableGenericInterfaceView();
    }

    public void ChangeTruck(int direction) 
    {
        // A car change is refused while an upgrade confirmation is pending outside the skins view;
        // only the quick icon is refreshed.
        if (buyConfirmation && !skinsPrefab)
        {
            Invoke("updateQuickIcon", 0.1f);
            return;
        }

        //change correspondingView
        correspondingView.DisableGenericInterfaceClicks();

        // The index wraps within 0 to 3: from 3, direction +1 gives 4, which becomes 0; from 0,
        // direction -1 gives -1, which becomes 3.
        MenuCarTransformManager.currentTransform += direction;
        if (MenuCarTransformManager.currentTransform >3)
        {
            MenuCarTransformManager.currentTransform = 0;
        }
        if (MenuCarTransformManager.currentTransform <0)
        {
            MenuCarTransformManager.currentTransform = 3;
        }

        

        Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);

        
        // ReturnUpgradesPanel rebuilds the upgrade buttons for the new car after the reverse
        // animation. EnableClick re-enables clicks after the forward animation.
        TransformController.onCarAnimationReverseComplete += ReturnUpgradesPanel;
        Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(true);
        
        ActivateCover();
        TransformController.onCarAnimationComplete += EnableClick;
        Invoke("updateQuickIcon", 0.1f);
    }

    public void ChangeSkins()
    {
        // After AllLevelSkins runs, gameStatus is reread and the skins view is rebuilt from the
        // updated availability array.
        Singleton<GameManager>.Instance.GetGameStatus().AllLevelSkins();
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        skinesPrefabManager.InitializeSkinsPrefab(currentSkin, Singleton<GameManager>.Instance.GetGameStatus().GetAvailableSkins());
        Invoke("updateQuickIcon", 0.1f);
        Invoke("WaitShowChange", 0.9f);

    }

    public void ChangeSelf()
    {
        // Same sequence as ChangeTruck for the current car, after AllLevelUpgrade. It also
        // reapplies the saved upgrade, colour and skin, and fires the wheel update directly
        // instead of through requestUpdateWheel.
        Singleton<GameManager>.Instance.GetGameStatus().AllLevelUpgrade(MenuCarTransformManager.currentTransform);
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        correspondingView.DisableGenericInterfaceClicks();

        Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false);


        TransformController.onCarAnimationReverseComplete += ReturnUpgradesPanel;
        Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(true);
        
        ActivateCover();
        TransformController.onCarAnimationComplete += EnableClick;
        upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);
        CarUpgrade c = Singleton<GameManager>.Instance.GetGameStatus().GetCarUpgrade(MenuCarTransformManager.currentTransform);
        Singleton<MenuController>.Instance.truckUpgradesCheck.SetCarUpgrades(false, MenuCarTransformManager.currentTransform, c.currentUpgrade, c.currentColor, c.currentSkin);

        requestUpdateWheel = false;
        WheelComponentMenu.TriggerUpdateWheelEvent();
        Invoke("updateQuickIcon", 0.1f);
        Invoke("WaitShowChange", 0.9f);

    }

    /// <summary>
    /// Run 0.9 seconds after ChangeSkins or ChangeSelf, to re-enable the view and replay its start
    /// animation.
    /// </summary>
    void WaitShowChange()
    {
        correspondingView.EnableGenericInterfaceView();
        correspondingView.gameObject.GetComponent<Animator>().SetTrigger("StartAnimation");
    }

 
    /// <summary>
    /// The int parameter only matches the onCarAnimationComplete signature. Removing itself makes
    /// each subscription fire once.
    /// </summary>
    void EnableClick(int currentTransform)
    {
       TransformController.onCarAnimationComplete -= EnableClick;
        correspondingView.EnableGenericInterfaceClicks();
    }


   /// <summary>
   /// One-shot handler that rebuilds the upgrade buttons for whichever car is current when the
   /// reverse animation ends.
   /// </summary>
   void ReturnUpgradesPanel(int currentTransform, int oldTransform)
    {
        TransformController.onCarAnimationReverseComplete -= ReturnUpgradesPanel;
        upgradesPrefabManager.InitializePrefab(MenuCarTransformManager.currentTransform);

    }

    /// <summary>
    /// Same guard as ChangeTruck. The parsed index is used as it is, without ChangeTruck's 0 to 3
    /// wrap; for example, "Truck_2" selects transform 2.
    /// </summary>
    public void TruckButtonClicked(string name) 
    {
        if (buyConfirmation && !skinsPrefab) return;

        int parsed = -1;
        int.TryParse(name.Split('_')[1], out parsed);
        if (parsed == -1)
        {
            Debug.LogError("Redenumeste butonul de currentCar");
        }
        
        correspondingView.DisableGenericInterfaceClicks();
        MenuCarTransformManager.currentTransform = parsed;

        Singleton<MenuController>.Instance.menuCarTransformManager.StartTransform(MenuCarTransformManager.currentTransform, false); // animatie
        ActivateCover();
        TransformController.onCarAnimationComplete += EnableClick;
    }

    /// <summary>
    /// With an index inside the array, exactly one cover is active; an index outside it leaves
    /// every cover hidden.
    /// </summary>
    void ActivateCover()
    {
        for(int i=0;i< coverGo.Length; i++)
        {
            if(i!=MenuCarTransformManager.currentTransform)
            {
                coverGo[i].SetActive(false);

            }
            else
            {
                coverGo[i].SetActive(true);
            }
        }
       
    }



    /// <summary>
    /// The view stays disabled while the car advances by one, and the free upgrade popup opens
    /// after three seconds.
    /// </summary>
    public void ShowUpgradeTutorial()
    {
        correspondingView.DisableGenericInterfaceView();
        Invoke("LoadFreeUpdatePopup", 3f);
        ChangeTruck(1);
    }

    /// <summary>
    /// Like ShowUpgradeTutorial, but without a car change, and the free skin popup opens after
    /// three seconds.
    /// </summary>
    public void ShowSkinTutorial()
    {
        correspondingView.DisableGenericInterfaceView();
        Invoke("LoadFreeSkinPopup", 3f);

        
    }

    void LoadFreeSkinPopup()
    {
        LoadPopup(PopupNames.FreeSkin_Popup.ToString(), gameObject);
    }

    void LoadFreeUpdatePopup()
    {
        LoadPopup(PopupNames.FreeUpgrade_Popup.ToString(), gameObject);
    }

    public void ReturnFromTutorial() 
    {
        // Both tutorial flags are cleared together, whichever tutorial was shown.
        Upgrades2View.showUpgradesTutorial = false;
        Upgrades2View.showSkinsTutorial = false;
        correspondingView.EnableGenericInterfaceView();

    }


    /// <summary>
    /// Unlike ReturnView1, this also replays the view's start animation.
    /// </summary>
    public void ReturnView() 
    {
        correspondingView.EnableGenericInterfaceView();
        correspondingView.gameObject.GetComponent<Animator>().SetTrigger("StartAnimation");
    }

    public void ReturnView1()
    {
        correspondingView.EnableGenericInterfaceView();

    }
}
