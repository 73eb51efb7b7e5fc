/*
 * Bridges the in-game interface to the player controller: on-screen button events from the input
 * manager, plus arrow, space and number keys, become pressed, released and clicked events on the
 * IPlayerInput passed to InitiatePlayerInput. Setup runs in a coroutine that waits for the input
 * manager and asset loader, then hooks loader and transform-animation events. The interface turns
 * on only when the loader reports an interface loaded. Transform clicks are accepted only between
 * the end of a car animation and the next accepted click. When the reverse animation ends, the
 * three transform buttons are relabelled so the chosen slot leads back to the truck, and tutorial
 * flags decide which transform may be chosen.
 */
using System.Collections;
using UnityEngine;

public class PlayerInputView : MonoBehaviour
{
    /// <summary>
    /// Slots of the three transform buttons; index i here, in buttonIcons and in lightIcons always
    /// refers to the same slot. InitializeButtonTransform replaces all three arrays with those of
    /// the loaded interface.
    /// </summary>
    public GameObject[] buttons = new GameObject[3];
    public GameObject[] buttonIcons = new GameObject[3];
    public GameObject[] lightIcons = new GameObject[3];

    /// <summary>
    /// Static, so one value is shared by every instance; ActivateButtonSignal sets iconColor to a
    /// tint per transform mode and InitializedScripts sets the default.
    /// </summary>
    public static Color32 iconColor, iconColorDefault;
    /// <summary>
    /// Paired by index: lightSprites[j] is applied together with buttonSprites[j], and a slot takes
    /// index j when its button name contains buttonSprites[j].name.
    /// </summary>
    public Sprite[] buttonSprites, lightSprites;

    /// <summary>
    /// Names that ChangeButton gives back to the first three buttons, in slot order, before the
    /// chosen slot is renamed.
    /// </summary>
    private string[] initialNames = new string[3]
    {
        AllButtons.GunButton.ToString(),
        AllButtons.DrillButton.ToString(),
        AllButtons.HelicopterButton.ToString()
    };

    private IInput inputManager;
    private IPlayerInput playerInputController;
    private ILoader assetsLoader;
    private SliderPlayerController accelerationSlider;

    /// <summary>
    /// True while the input-manager handlers are attached; it keeps EnableInterface and
    /// DisableInterface from adding or removing twice and gates the keyboard handling in Update.
    /// </summary>
    private bool playerInputViewIsActive;
    /// <summary>
    /// Last transform button whose click was accepted; ChangeButton does nothing while this is
    /// null, so no relabelling happens before the first accepted click.
    /// </summary>
    private GameObject currentTransformButton;
    private TransformController transformController;
    private InGameInterfaceController inGameInterfaceController;

    /// <summary>
    /// Local copy of the saved fire-tutorial flag, read at setup and again at the end of each
    /// ChangeButton; cleared here once the delayed gun tutorial is scheduled.
    /// </summary>
    private bool showFireTutorial;
    private bool showChopperTutorial;
    private bool showDrillTutorial;
    /// <summary>
    /// True while PerformButtonClickActions is attached to onButtonDown.
    /// </summary>
    private bool clickActionsActive;

    /// <summary>
    /// Keys 1 to 4 in Update send a transform only when this differs from the key's number; it
    /// starts at 1, so key 1 sends nothing until the value changes.
    /// </summary>
    public static int currentTransformTaste = 1;

    /// <summary>
    /// Entry point: stores the target controller and starts setup; nothing is forwarded to
    /// inputController until the interface is enabled.
    /// </summary>
    public void InitiatePlayerInput(IPlayerInput inputController)
    {
        playerInputController = inputController;
        StartCoroutine(InitializedScripts());
    }

    /// <summary>
    /// Polls once per frame until the GameManager returns a non-null input manager and asset
    /// loader, then reads the saved tutorial flags, points the input manager at the GUI camera and
    /// subscribes to the loader and animation events.
    /// </summary>
    IEnumerator InitializedScripts()
    {
        inputManager = GameManager.Instance.GetInputManager();
        assetsLoader = GameManager.Instance.GetAssetLoader();
        // Set before the wait loops, so the default tint exists while setup is still waiting.
        iconColorDefault = new Color32(0, 250, 232, 255);

        while (inputManager == null)
        {
            inputManager = GameManager.Instance.GetInputManager();
            yield return null;
        }

        while (assetsLoader == null)
        {
            assetsLoader = GameManager.Instance.GetAssetLoader();
            yield return null;
        }

        // 获取教程数据
        showFireTutorial = GameManager.Instance.GetGameStatus().savedProperties.showFireTutorial;
        showChopperTutorial = GameManager.Instance.GetGameStatus().savedProperties.showChopperTutorial;
        inputManager.SetCamera(CameraManagerGlobal.guiCamera);
        transformController = LevelController.Instance.GetTransformController();
        // Subscribed last, so the interface can only be enabled, and clicks only accepted, once
        // the references above are in place.
        assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
        // These events are static and keep a reference to this view until removed, which
        // DisableInterface and OnDestroy do.
        TransformController.onCarAnimationComplete += CarAnimation;
        TransformController.onCarAnimationReverseComplete += ChangeButton;
    }

    void AllWasLoaded(string currentInterface)
    {
        // Detaches itself first, so only the first loaded interface enables the view.
        assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
        EnableInterface();
    }

    public void InitializeButtonTransform()
    {
        // Needs the spawned InGameInterface(Clone) object to exist, or Find returns null and
        // GetComponent throws; ChangeButton relies on inGameInterfaceController being set here.
        inGameInterfaceController = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>();
        buttons = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttons;
        buttonIcons = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttonIcons;
        buttonSprites = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttonSprites;
        lightIcons = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().lightIcons;
        lightSprites = GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().lightSprites;
    }

    /// <summary>
    /// Without the flag a second call would attach the handlers again, and each press would then be
    /// handled twice.
    /// </summary>
    void EnableInterface()
    {
        if (!playerInputViewIsActive)
        {
            playerInputViewIsActive = true;
            inputManager.onButtonPressed += PerformButtonPressedActions;
            inputManager.onButtonUp += PerformButtonUpActions;
            GenericCar.onNextTransform += ActivateButtonSignal;
        }
    }

    /// <summary>
    /// Also detaches the two TransformController handlers added in InitializedScripts, which
    /// EnableInterface does not add back.
    /// </summary>
    void DisableInterface()
    {
        if (playerInputViewIsActive)
        {
            playerInputViewIsActive = false;
            inputManager.onButtonPressed -= PerformButtonPressedActions;
            inputManager.onButtonUp -= PerformButtonUpActions;
            TransformController.onCarAnimationComplete -= CarAnimation;
            TransformController.onCarAnimationReverseComplete -= ChangeButton;
            GenericCar.onNextTransform -= ActivateButtonSignal;
        }

        // Runs outside the flag check; it is a no-op while clicks are off, so disabling before
        // setup finishes never touches a null input manager.
        RemoveClickActions();
    }

    /// <summary>
    /// Highlights the slot whose button name contains the mode name by enabling its
    /// ScaleTransformButton and setting iconColor for that mode; every other slot goes back to
    /// default scale. Example: for Drill, a slot named DrillButton is enabled and iconColor becomes
    /// (255, 150, 0, 255).
    /// </summary>
    void ActivateButtonSignal(TransformMode transformMode)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].name.Contains(transformMode.ToString()))
            {
                if (transformMode.ToString() == TransformMode.Gun.ToString())
                {
                    iconColor = new Color32(255, 16, 0, 255);
                }
                if (transformMode.ToString() == TransformMode.Drill.ToString())
                {
                    iconColor = new Color32(255, 150, 0, 255);
                }
                if (transformMode.ToString() == TransformMode.Helicopter.ToString())
                {
                    iconColor = new Color32(0, 60, 255, 255);
                }
                if (transformMode.ToString() == TransformMode.Truck.ToString())
                {
                    iconColor = new Color32(73, 255, 0, 255);
                }
                buttons[i].GetComponent<ScaleTransformButton>().enabled = true;
            }
            else
            {
                buttons[i].GetComponent<ScaleTransformButton>().SetDefaultScale();
            }
        }
    }

    /// <summary>
    /// Fires when the forward car animation ends: restores normal time, turns slow motion off and
    /// allows a transform click again.
    /// </summary>
    void CarAnimation(int currentTransform)
    {
        Time.timeScale = 1.0f;
        GameManager.useSlowMotion = false;
        AddClickActions();
    }

    /// <summary>
    /// The flag keeps onButtonDown from holding the handler twice; each accepted transform click
    /// calls RemoveClickActions, so only one transform is accepted per finished animation.
    /// </summary>
    void AddClickActions()
    {
        if (!clickActionsActive)
        {
            DebugMessages.Write("ADD perform click actions");
            clickActionsActive = true;
            inputManager.onButtonDown += PerformButtonClickActions;
        }
    }

    void RemoveClickActions()
    {
        if (clickActionsActive)
        {
            DebugMessages.Write("REMOVE perform click actions");
            clickActionsActive = false;
            inputManager.onButtonDown -= PerformButtonClickActions;
        }
    }

    /// <summary>
    /// Runs when the reverse animation ends. The buttons get their initial names back; if the
    /// accepted click was not on the truck button, that slot is renamed TruckButton, and then each
    /// slot's icon and light sprites are chosen by name. Example: after the GunButton slot is
    /// clicked, the slots read TruckButton, DrillButton, HelicopterButton; clicking that slot later
    /// finds Truck in its name, so the three names are simply restored.
    /// </summary>
    void ChangeButton(int currentTransform, int oldTransform)
    {
        if (currentTransformButton != null)
        {
            currentTransformButton.GetComponent<ScaleTransformButton>().SetDefaultScale();
            bool changeNames = true;
            // Checked before the reset loop below, which overwrites this button's name; a name
            // containing Truck means the truck button was the one clicked.
            if (currentTransformButton.name.Contains(CarTransforms.Truck.ToString()))
            {
                changeNames = false;
            }
            for (int i = 0; i < initialNames.Length; i++)
            {
                buttons[i].name = initialNames[i];
            }
            if (changeNames)
            {
                currentTransformButton.name = CarTransforms.Truck.ToString() + "Button";
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                for (int j = 0; j < buttonSprites.Length; j++)
                {
                    // Substring match; every sprite whose name occurs in the button name is
                    // applied in turn, so with several matches the last one in buttonSprites wins.
                    if (buttons[i].name.Contains(buttonSprites[j].name))
                    {
                        buttonIcons[i].GetComponent<SpriteRenderer>().sprite = buttonSprites[j];
                        lightIcons[i].GetComponent<SpriteRenderer>().sprite = lightSprites[j];
                        buttons[i].GetComponent<ScaleTransformButton>().SetDefaultScale();
                    }
                }
            }
            // 如果切换到直升机
            if (currentTransform == 3)
            {
                // For value 3 the fire icon becomes the chopper icon and both arrows are hidden;
                // the chopper tutorial runs only the first time, because the local flag is cleared
                // here and never read again from the save.
                inGameInterfaceController.fireButtonIcon.sprite = inGameInterfaceController.chopperIcon;
                inGameInterfaceController.leftArrow.SetActive(false);
                inGameInterfaceController.rightArrow.SetActive(false);
                // 如果为第一次到直升机
                if (showChopperTutorial)
                {
                    Debug.Log("ShowTutorial");
                    LevelController.Instance.ChopperTutorial();
                    showChopperTutorial = false;
                }
            } // 如果切换到为卡车
            if (currentTransform == 1)
            {
                // Value 1 restores the fire icon and shows the arrows; values 2 and 0 below clear
                // the fire icon sprite but also show the arrows.
                inGameInterfaceController.fireButtonIcon.sprite = inGameInterfaceController.fireIcon;
                inGameInterfaceController.leftArrow.SetActive(true);
                inGameInterfaceController.rightArrow.SetActive(true);
            }
            // 如果切换到为坦克
            if (currentTransform == 2)
            {
                inGameInterfaceController.fireButtonIcon.sprite = null;
                inGameInterfaceController.leftArrow.SetActive(true);
                inGameInterfaceController.rightArrow.SetActive(true);
            }
            // 如果切换到为电钻
            if (currentTransform == 0)
            {
                inGameInterfaceController.fireButtonIcon.sprite = null;
                inGameInterfaceController.leftArrow.SetActive(true);
                inGameInterfaceController.rightArrow.SetActive(true);
            }
            // 刷新教程属性  
            showFireTutorial = GameManager.Instance.GetGameStatus().savedProperties.showFireTutorial;
        }
    }

    void OnDisable()
    {
        // Unity calls OnDisable before OnDestroy, so this covers destruction of an enabled view as
        // well.
        DisableInterface();
    }

    // Also when the view goes before its interface was loaded and enabled.
    void OnDestroy()
    {
        // Removal matters because the events are static and would keep calling into a destroyed
        // view; removing a handler that was never added does nothing.
        TransformController.onCarAnimationComplete -= CarAnimation;
        TransformController.onCarAnimationReverseComplete -= ChangeButton;
        // assetsLoader can still be null if setup never got it.
        if (assetsLoader != null) assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
    }

    /// <summary>
    /// Handles taps on the transform buttons, each matched by exact name. A transform goes through
    /// only when no TimeCounter(Clone) object exists and the tutorial state allows it; then a sound
    /// plays, the button is stored for ChangeButton, the matching key is sent as a click, and
    /// further clicks stop until the next animation ends.
    /// </summary>
    void PerformButtonClickActions(GameObject button)
    {
        DebugMessages.Write("PerformButtonClickActions" + button.name);
        // 如果点击的是truckbutton
        if (button.name == TransformButtons.TruckButton.ToString() &&
            LevelController.Instance.WhatTutorialType == TutorialType.tutorial_none &&
            !GameObject.Find("TimeCounter(Clone)"))
        {
            // The truck is reachable only outside any tutorial.
            GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
            currentTransformButton = button;
            playerInputController.TriggerScreenControllClickedEvent(Keys.transformTruck);
            RemoveClickActions();
        }
        // 如果点击的是gunbutton
        if (button.name == TransformButtons.GunButton.ToString())
        {
            // While the saved fire-tutorial flag is set, the gun is allowed only during the gun
            // tutorial, which this click ends; with the flag off, it is allowed only outside any
            // tutorial. Unlike the drill and helicopter branches, this one leaves the saved flag
            // as it is.
            bool canTransform = false;
            if (GameManager.Instance.GetGameStatus().savedProperties.showFireTutorial)
            {
                if (LevelController.Instance.WhatTutorialType == TutorialType.tutorial_gun)
                {
                    LevelController.Instance.tutorialManager.DestroyFireArrow();
                    LevelController.Instance.GoOnGameExitTutorial();
                    canTransform = true;
                }
            }
            else if (LevelController.Instance.WhatTutorialType == TutorialType.tutorial_none)
            {
                canTransform = true;
            }
            if (canTransform && !GameObject.Find("TimeCounter(Clone)"))
            {
                //如果第一次到拿机关獭就显示火界
                if (showFireTutorial)
                {
                    // Invoke finds the method by its name string, so renaming LasterShowGun breaks
                    // this call without a compile error.
                    Invoke("LasterShowGun", 2.0f);
                    showFireTutorial = false;
                }
                GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
                currentTransformButton = button;
                playerInputController.TriggerScreenControllClickedEvent(Keys.transformGun);
                RemoveClickActions();
            }
        }
        // 如果点击的是drillbutton
        if (button.name == TransformButtons.DrillButton.ToString())
        {
            // Same gate as the gun, tied to the drill tutorial; the saved drill flag is cleared
            // when that tutorial is left.
            bool canTransform = false;
            if (GameManager.Instance.GetGameStatus().savedProperties.showDrillTutorial)
            {
                if (LevelController.Instance.WhatTutorialType == TutorialType.tutorial_drill)
                {
                    GameManager.Instance.GetGameStatus().savedProperties.showDrillTutorial = false;
                    LevelController.Instance.GoOnGameExitTutorial();
                    canTransform = true;
                }
            }
            else if (LevelController.Instance.WhatTutorialType == TutorialType.tutorial_none)
            {
                canTransform = true;
            }
            if (canTransform && !GameObject.Find("TimeCounter(Clone)"))
            {
                GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
                currentTransformButton = button;
                playerInputController.TriggerScreenControllClickedEvent(Keys.transformDrill);
                RemoveClickActions();
            }
        }
        // 如果点击的是heliButton
        if (button.name == TransformButtons.HelicopterButton.ToString())
        {
            // Same gate, tied to the helicopter tutorial; LasterShowUp is scheduled as soon as the
            // tutorial is left, before the TimeCounter check below, so it runs even if the
            // transform itself is refused.
            bool canTransform = false;
            if (GameManager.Instance.GetGameStatus().savedProperties.showChopperTutorial)
            {
                if (LevelController.Instance.WhatTutorialType == TutorialType.tutorial_heli)
                {
                    GameManager.Instance.GetGameStatus().savedProperties.showChopperTutorial = false;
                    LevelController.Instance.GoOnGameExitTutorial();
                    Invoke("LasterShowUp", 2.0f);
                    canTransform = true;
                }
            }
            else if (LevelController.Instance.WhatTutorialType == TutorialType.tutorial_none)
            {
                canTransform = true;
            }
            if (canTransform && !GameObject.Find("TimeCounter(Clone)"))
            {
                GameManager.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
                currentTransformButton = button;
                playerInputController.TriggerScreenControllClickedEvent(Keys.Helicopter);
                RemoveClickActions();
            }
        }
    }

    /// <summary>
    /// Follow-up to the first gun transform: shows the fire arrow and switches to tutorial_fire,
    /// which the first fire press then ends in PerformButtonPressedActions.
    /// </summary>
    void LasterShowGun()
    {
        LevelController.Instance.ShowFireArrow();
        LevelController.Instance.WhatTutorialType = TutorialType.tutorial_fire;
        LevelController.Instance.GunGameTutorial();
    }
    /// <summary>
    /// Follow-up to the helicopter transform: sets tutorial_up, which a fire press ends in
    /// PerformButtonPressedActions.
    /// </summary>
    void LasterShowUp()
    {
        LevelController.Instance.ShowUpArrow();
        LevelController.Instance.WhatTutorialType = TutorialType.tutorial_up;
        LevelController.Instance.InGameTutorial();
    }

    /// <summary>
    /// Maps each held on-screen button, by exact name, to a pressed key for the player controller;
    /// the fire button also ends the fire or up tutorial step when one is active.
    /// </summary>
    void PerformButtonPressedActions(Object button)
    {
        DebugMessages.Write(" pressed action " + button.name);
        if (button.name == AllButtons.AccelerationButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.up);
        }

        if (button.name == AllButtons.BrakeButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.down);
        }

        if (button.name == AllButtons.BackButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.left);
        }

        if (button.name == AllButtons.FrontButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.right);
        }

        if (button.name == AllButtons.FireButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
            if (LevelController.Instance.IsTutorial && LevelController.Instance.WhatTutorialType == TutorialType.tutorial_fire)
            {
                // Time is resumed before AutoMoveRight starts, because its loop advances by
                // Time.deltaTime and would never finish at a time scale of 0.
                Time.timeScale = 1;
                LevelController.Instance.GoOnGameExitTutorial();
                StartCoroutine(AutoMoveRight(1f));
                
            }
            else if (LevelController.Instance.IsTutorial && LevelController.Instance.WhatTutorialType == TutorialType.tutorial_up)
            {
                LevelController.Instance.ResumeWithScale();
                LevelController.Instance.GoOnGameExitWithOutTutorial();
                LevelController.Instance.tutorialManager.DestoryArrawUp();
            }
        }
    }
    /// <summary>
    /// Sends a right input to the player controller once per frame until time seconds of scaled
    /// time have passed; with time 1 at a steady 60 fps that is about 61 frames, since the check
    /// uses &lt;=.
    /// </summary>
    IEnumerator AutoMoveRight(float time)
    {
        float timeCurrent = 0;
        while(timeCurrent<=time)
        {
            UserInput userInput = new UserInput();
            userInput.right = true;
            LevelController.Instance.GetPlayerController().Move(userInput);
            timeCurrent += Time.deltaTime;
            yield return null;
        }

    }

    /// <summary>
    /// Mirror of the pressed mapping: releasing a button sends the released event for the same key.
    /// </summary>
    void PerformButtonUpActions(Object button)
    {
        if (button.name == AllButtons.AccelerationButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
        }

        if (button.name == AllButtons.BrakeButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
        }

        if (button.name == AllButtons.BackButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
        }

        if (button.name == AllButtons.FrontButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
        }

        if (button.name == AllButtons.FireButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
        }
    }

    /// <summary>
    /// Keyboard equivalents, active only while the interface is enabled: held keys send pressed
    /// events every frame and released events on key-up, and number keys send a single click. These
    /// transforms skip the tutorial, TimeCounter and click-gating checks that on-screen buttons go
    /// through.
    /// </summary>
    private void Update()
    {
        if (playerInputViewIsActive)
        {
            if (Input.GetKey(KeyCode.UpArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.up);
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.down);
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.left);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.right);
            }

            if (Input.GetKey(KeyCode.Space))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
            }

            if (Input.GetKeyDown(KeyCode.Alpha1) && currentTransformTaste != 1)
            {
                playerInputController.TriggerScreenControllClickedEvent(Keys.transformTruck);
            }

            // Key 2 maps to the gun and key 3 to the drill.
            if (Input.GetKeyDown(KeyCode.Alpha2) && currentTransformTaste != 2)
            {
                playerInputController.TriggerScreenControllClickedEvent(Keys.transformGun);
            }

            if (Input.GetKeyDown(KeyCode.Alpha3) && currentTransformTaste != 3)
            {
                playerInputController.TriggerScreenControllClickedEvent(Keys.transformDrill);
            }

            if (Input.GetKeyDown(KeyCode.Alpha4) && currentTransformTaste != 4)
            {
                playerInputController.TriggerScreenControllClickedEvent(Keys.Helicopter);
            }

            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
            }

            if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
            }

            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
            }

            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
            }

            if (Input.GetKeyUp(KeyCode.Space))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
            }
        }
    }
}
