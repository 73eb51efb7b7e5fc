/*
 * Level-select menu view that does its own pointer input: each frame it casts a ray from the
 * interface camera against the Buttons layer and raises screen and button events on the input
 * manager. It reacts to those events through handlers on SelectLevelController and through its own
 * world-switch handler. The base view's enabled and clicks flags control when handlers are
 * attached and removed. It also shows the three saved item counts.
 */
using UnityEngine;

public class SelectLevelView : GenericMenuInterfaceView
{
    /// <summary>
    /// Found by object name in Start; UpdateItemCount writes to them.
    /// </summary>
    [HideInInspector]
    public TextMesh item1Num, item2Num,item3Num;

    private RaycastHit hit;
    private Ray ray;
    private Touch touch;
    private Camera activeCamera;

    private SelectLevelController selectLevelController;

    /// <summary>
    /// False until the first EnableGenericInterfaceView call, which only sets it; handlers are
    /// attached from the second call on.
    /// </summary>
    private bool activate;

    public override void Start()
    {
        base.Start();
        selectLevelController = gameObject.GetComponent<SelectLevelController>();
        // These three named objects must exist in the scene, or Find returns null and GetComponent
        // throws.
        item1Num = GameObject.Find("Item1Num").GetComponent<TextMesh>();
        item2Num = GameObject.Find("Item2Num").GetComponent<TextMesh>();
        item3Num = GameObject.Find("Item3Num").GetComponent<TextMesh>();
    }

    public override void AllWasLoaded(string currentInterface)
    {
        base.AllWasLoaded(currentInterface);
        // The camera is looked up only once the interface is loaded, and Update does nothing until
        // it is set.
        activeCamera = GameObject.Find("Camera").camera;
    }

    public override void EnableGenericInterfaceView()
    {
        // Example: first call, activate becomes true and nothing is attached; second call with
        // viewIsEnabled false, the three controller handlers and the clicks are attached, then the
        // base enable runs.
        if (activate)
        {
            if (!viewIsEnabled)
            {
                inputManager.onScreenTouch += selectLevelController.ScreenTouchEvent;
                inputManager.onButtonDown += selectLevelController.PerformButtonDownActions3D;
                inputManager.onButtonUp += selectLevelController.ReleaseTouch;
                EnableGenericInterfaceClicks();
            }
            base.EnableGenericInterfaceView();
        }
        activate = true;
    }

    public override void DisableGenericInterfaceView()
    {
        // Detaches only while the base flag reports enabled, matching the check on the enable
        // path.
        if (viewIsEnabled)
        {
            inputManager.onScreenTouch -= selectLevelController.ScreenTouchEvent;
            inputManager.onButtonDown -= selectLevelController.PerformButtonDownActions3D;
            inputManager.onButtonUp -= selectLevelController.ReleaseTouch;
            DisableGenericInterfaceClicks();
        }
        base.DisableGenericInterfaceView();
    }

    public override void EnableGenericInterfaceClicks()
    {
        // The base flag keeps the world-switch handler from being attached twice.
        if (!clicksEnebled)
        {
            inputManager.onButtonDown += ButtonDownClickActions;
        }
        base.EnableGenericInterfaceClicks();
    }

    public override void DisableGenericInterfaceClicks()
    {
        if (clicksEnebled)
        {
            inputManager.onButtonDown -= ButtonDownClickActions;
        }
        base.DisableGenericInterfaceClicks();

    }

    void ButtonDownClickActions(Object button)
    {
        // Both arrows lead to the same call; RotateSlides receives the button name, which is all
        // that tells them apart.
        if (button.name == AllButtons.PreviousWorldButton_LevelSelect.ToString())
        {
            selectLevelController.RotateSlides(button.name);
        }
        if (button.name == AllButtons.NextWorldButton_LevelSelect.ToString())
        {
            selectLevelController.RotateSlides(button.name);
        }
    }

    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name == AllButtons.BackButton_Menu.ToString())
        {
            menuController.LoadMenu(MenuInterfaces.Upgrades1, gameObject, 0.0f);
            selectLevelController.DisableSelectLevelController();
            // Unless the first entry is already true, each true entry of step moves back one
            // place. Example: [false, false, true] becomes [false, true, false]; the upward loop
            // never revisits the index it just set, and at i = 0 the entry is false, so i - 1 is
            // never -1.
            if (!selectLevelController.step[0])
            {
                for (int i = 0; i <= 2; i++)
                {
                    if (selectLevelController.step[i])
                    {
                        selectLevelController.step[i] = false;
                        selectLevelController.step[i - 1] = true;
                    }
                }
                selectLevelController.ActivatePacks();
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (activeCamera)
        {
            // Mobile: every touch reports its position each frame, and touches over a
            // Buttons-layer collider map Began to down, Ended to up, Moved to moved and any other
            // phase to pressed, with hover on every hit.
            if (GeneralFunctions.IsMobile())
            {
                if (Input.touchCount > 0)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        touch = Input.GetTouch(i);
                        inputManager.TriggerScreenTouchEvent(touch.position);
                        if (touch.phase == TouchPhase.Ended)
                        {
                            inputManager.TriggerScreenTouchEndedEvent(touch.position);                            
                        }

                        ray = activeCamera.ScreenPointToRay(Input.GetTouch(i).position);
                        // The mask 1 << layer index restricts the ray to colliders on the Buttons
                        // layer.
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Buttons")))
                        {
                            if (touch.phase == TouchPhase.Began)
                            {
                                inputManager.TriggerButtonDownEvent(hit.collider.gameObject);
                            }
                            if (touch.phase == TouchPhase.Ended)
                            {
                                inputManager.TriggerButtonUpEvent(hit.collider.gameObject);
                            }
                            if (touch.phase == TouchPhase.Moved)
                            {
                                inputManager.TriggerScreenMovedEvent(touch.position, hit.collider.gameObject);
                            }
                            else
                            {
                                if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended &&
                                    touch.phase != TouchPhase.Moved)
                                {
                                    inputManager.TriggerButtonPressedEvent(hit.collider.gameObject);
                                }
                            }
                            inputManager.TriggerButtonHoverEvent(hit.collider.gameObject);
                        }
                    }
                }
            }
            else
            {
                // Desktop: Fire1 held counts as a touch and, over a button, as pressed; on the
                // frame it goes down, pressed and down both fire, unlike the touch path where
                // Began gives only down.
                ray = activeCamera.ScreenPointToRay(Input.mousePosition);
                if (Input.GetButton("Fire1"))
                {
                    inputManager.TriggerScreenTouchEvent(Input.mousePosition);
                }
                if (Input.GetButtonUp("Fire1"))
                {
                    inputManager.TriggerScreenTouchEndedEvent(Input.mousePosition);
                }
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Buttons")))
                {
                    if (Input.GetButton("Fire1"))
                    {
                        inputManager.TriggerButtonPressedEvent(hit.collider.gameObject);
                    }
                    if (Input.GetButtonDown("Fire1"))
                    {
                        inputManager.TriggerButtonDownEvent(hit.collider.gameObject); 
                    }
                    if (Input.GetButtonUp("Fire1"))
                    {
                        inputManager.TriggerButtonUpEvent(hit.collider.gameObject);
                    }

                    inputManager.TriggerButtonHoverEvent(hit.collider.gameObject);
                }
            }
        }
    }
    // 刷新道具数量
    public void UpdateItemCount()
    {
        // Needs Start to have found the three TextMesh objects; each shows a fixed label followed
        // by the saved power, maintain and time item counts.
        item1Num.text = "已拥有:" + GameManager.Instance.GetGameStatus().savedProperties.propPowerCount;
        item2Num.text = "已拥有:" + GameManager.Instance.GetGameStatus().savedProperties.propMaintainCount;
        item3Num.text = "已拥有:" + GameManager.Instance.GetGameStatus().savedProperties.propTimeCount;
    }
}
