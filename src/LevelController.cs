/*
 * Runs a single level. Start counts a restart and starts a coroutine that waits for the game
 * status, camera manager and asset loader. It then attaches the timer, tutorial, transform, input
 * and car-script components to the "Truck", restores the coins and hides the truck. When the
 * loader raises onInterfaceWasLoaded, a countdown animation plays; its "Done" state resumes play
 * and builds the in-game interface. The current car's finish and death events open the completed
 * or failed popups. Pauses, tutorial slow-downs and resumes all work through the global
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelController : Singleton<LevelController>, ILevelController
{
    public static int restartsToShowAd = 3;
    public static SpecialSounds coinsSound = new SpecialSounds( SoundNames.Collectables_Coin, null );
    public static int xpLocal;
    public static int coinsLocal;
    public static bool carDead;
    public static float carLife;
    /// <summary>
    /// Static and shared. It is set at setup, during tutorial pauses and at level end, and cleared
    /// when play starts or resumes.
    /// </summary>
    public static bool stopCar;

    /// <summary>
    /// Static, so the count survives reloading the level scene; each Start adds one.
    /// </summary>
    public static int nrOfRestarts;

    #region Tutorial

    private bool isTutorial = false;

    public bool IsTutorial 
    {
        get { return isTutorial; } 
        set {isTutorial = value;}
    }

    private TutorialType tutorialType;

    public TutorialType WhatTutorialType
    {
        get { return tutorialType; }
        set { tutorialType = value; }
    }

    #endregion

    #region ListenerCarScriptChanged

    public delegate void CarScriptChanged(GenericCar currentCar);

    public static event CarScriptChanged onCarScriptChanged;

    /// <summary>
    /// The null check skips the call when nothing is subscribed. Initialization subscribes
    /// SetCurrentCar, so each new car script gets the level's finish and death handlers.
    /// </summary>
    public void TriggerCarScriptChangedEvent(GenericCar currentCar)
    {
        if (onCarScriptChanged != null) onCarScriptChanged(currentCar);
    }

    #endregion

    #region Variables
     
    private CurrentLevelProperties currentLevelProperties = new CurrentLevelProperties();
    /// <summary>
    /// Filled field by field at the end of initialization, so it keeps its own pack, world and
    /// level numbers apart from the object returned by gameStatus.
    /// </summary>
    private CurrentLevelProperties oldLevelProperties = new CurrentLevelProperties();

    private ICar playerController;
    private IPlayerInput playerInputController;
    private ILoader loader;
    private InGameInterfaceController inGameInterface;
    private TransformController transformController;
    private CarTransformManager carTransformManager;
    private CarScriptsManager carScriptsManager;
    private TimeManager timeManager;
    private InGameCameraManager cameraManager;
    public TutorialManager tutorialManager;

    private GameStatus gameStatus;

    private GameObject counter;
    private bool startGame;
    private bool isCounting;
    private bool showCounter = true;
    private Animator counterAnimator;
    private GameObject playerGo;
    internal GameObject inGameInterfaceGo;

    private float levelTime;
    private float averageFPS;

    internal GameObject gunMuzzle;

    private GameObject bodyCar;
    private GameObject wheelsCar;

    public static float timeForColectCoins;
    public static float pitchForColectCoins;
    bool outOfTime = false;

    public static GameObject arrow;
    private SkinnedMeshRenderer[] meshRenderer;

    /// <summary>
    /// Frames Update waits after a countdown object is created before it drives the animator.
    /// </summary>
    private int framesToInitiate = 0;
    #endregion

    #region UnityBuildInMethods

    private void Start()
    {
        carLife = 100;
        averageFPS = 0;
        // Counted before initialization, so it increases even if the coroutine waits in one of its
        // polling loops.
        LevelController.nrOfRestarts++;
        StartCoroutine( InitializeLevelController() );
    }

    private IEnumerator InitializeLevelController()
    {
        // Time.timeScale is global and survives scene loads, so a pause or tutorial slow-down from
        // a previous level is undone here.
        Time.timeScale = 1;

        // Any exception while picking the music is swallowed so the rest of the setup still runs.
        // If more than one of the three named objects exists, each adds its own loop.
        try
        {
            if (GameObject.Find( "Desert" ))
            {
                Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound( SoundNames.InGame_MusicDesert, true, true );
            }
            
            if (GameObject.Find( "Forest" ))
            {            
                Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound( SoundNames.InGame_MusicForest, true, true );                
            }

            if (GameObject.Find( "Vulcan" ))
            {
                Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound( SoundNames.InGame_MusicVulcan, true, true );                
            }
        }
        catch
        {
            
        }
       
        carDead = false;
        stopCar = false;

        playerGo = GameObject.Find( "Truck" );

        if (playerGo == null)
        {
            Debug.LogError( "You don`t have a truck. Check again your scene" );
            Debug.Break();
        }

        // Each of these loops polls once per frame until a non-null object appears, so
        // initialization can span several frames.
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        while (gameStatus == null)
        {
            gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
            yield return null;
        }

        cameraManager = GameObject.Find( "MainCameraHolder" ).GetComponent<InGameCameraManager>();
        while (cameraManager == null)
        {
            cameraManager = GameObject.Find( "MainCameraHolder" ).GetComponent<InGameCameraManager>();
            yield return null;
        }

        loader = Singleton<GameManager>.Instance.GetAssetLoader();
        while (loader == null)
        {
            loader = Singleton<GameManager>.Instance.GetAssetLoader();
            yield return null;
        }

        CameraManagerGlobal.mainCamera = GameObject.Find( "Main Camera" ).camera;
        
        timeManager = gameObject.AddComponent<TimeManager>();
        
        tutorialManager = gameObject.AddComponent<TutorialManager>();

        transformController = playerGo.transform.FindChild( "Body" ).gameObject.AddComponent<TransformController>();
        
        // Polled until it returns true. Each pass calls it in the condition and again in the body
        // before waiting a frame, so it must tolerate repeated calls.
        while (!transformController.InitializeTransformController(0))
        {
            transformController.InitializeTransformController(0);
            yield return null;  
        }

        bodyCar = playerGo.transform.FindChild( "Body" ).gameObject;
        wheelsCar = playerGo.transform.FindChild( "Wheels" ).gameObject;

        carTransformManager = playerGo.AddComponent<CarTransformManager>();
        playerInputController = playerGo.AddComponent<PlayerInputController>();

        carScriptsManager = playerGo.AddComponent<CarScriptsManager>();
        // The event is static, so this subscription outlives the scene unless OnDestroy removes it
        // through DisableLevelController.
        onCarScriptChanged += SetCurrentCar;

        // The shared coin sound is registered muted and non-looping.
        Singleton<GameManager>.Instance.GetSoundManager().AddSpecialSound( LevelController.coinsSound, true );
        LevelController.coinsSound.audioSource.volume = 0;
        LevelController.coinsSound.audioSource.loop = false;

        currentLevelProperties = gameStatus.GetCurretnLevelProperties();

        // Marks the first play unless it is already marked, and counts a replay only while the
        // level is not done.
        if (!gameStatus.IsFirstPlay( currentLevelProperties ))
        {
            gameStatus.SetFirstPlay( currentLevelProperties );
        }

        if (!gameStatus.LevelIsDone( currentLevelProperties ))
        {
            gameStatus.IncreaseReplays( currentLevelProperties );
        }

        // Pack, world and level indices from the current properties must all be in range of
        // AllPacks.
        levelTime = gameStatus.AllPacks[currentLevelProperties.currentPack].worlds[currentLevelProperties.currentWorld].levels[currentLevelProperties.currentLevel].levelTime;

        // The timer is loaded with the level time but paused at once; ResumeTime restarts it after
        // the countdown or a tutorial.
        timeManager.StartTimer( levelTime );
        timeManager.SetPositiveOrNegativeCounter( false );
        timeManager.PauseTimer();
        UpdateCoinsInLevel();
        StartGame();
        // StartGame clears stopCar, so it is set again to hold the car until ResumeMainGame.
        // startGame stays true, so Move is still called each step.
        stopCar = true;

        // StartCountingGame unsubscribes itself, so it handles only the first raise of this event.
        loader.onInterfaceWasLoaded += StartCountingGame;

        // The truck is hidden and frozen (renderers off, kinematic, wheels off) until
        // TeleportParticles reveals it.
        meshRenderer = bodyCar.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach (SkinnedMeshRenderer skin in meshRenderer)
        {
            skin.enabled = false;
        }

        playerGo.rigidbody.isKinematic = true;
        wheelsCar.SetActive( false );


        gunMuzzle = Resources.Load("Particles/GunMuzzle") as GameObject;
        oldLevelProperties.currentLevel = currentLevelProperties.currentLevel;
        oldLevelProperties.currentWorld = currentLevelProperties.currentWorld;
        oldLevelProperties.currentPack = currentLevelProperties.currentPack;
    }

    public InGameInterfaceController GetInGameInterface()
    {
        return inGameInterface;
    }

    /// <summary>
    /// Restores the coin layout from saved progress. An empty saved list with no coin total means a
    /// first visit: all coin positions are recorded. Otherwise any "Coins" object whose exact
    /// position is not in the list was collected before and is removed.
    /// </summary>
    private void UpdateCoinsInLevel()
    {
        GameObject[] allCoins = GameObject.FindGameObjectsWithTag( "Coins" );
        GameObject[] allTimes = GameObject.FindGameObjectsWithTag( "TimeBonus" );

        // Time bonuses are removed on every load, whatever the saved state.
        for (int time = 0; time < allTimes.Length; time++)
        {
            Destroy( allTimes[time] );
        }

        List<Vector3> remainingCoins = gameStatus.GetCoinsPosition( currentLevelProperties );

        if (remainingCoins.Count == 0 && gameStatus.GetLevel().totalCoins == 0)
        {
            List<float> coinX = new List<float>();
            List<float> coinY = new List<float>();
            List<float> coinZ = new List<float>();

            for (int coin = 0; coin < allCoins.Length; coin++)
            {
                if (allCoins[coin].name == "Coins")
                {
                    coinX.Add( allCoins[coin].transform.position.x );
                    coinY.Add( allCoins[coin].transform.position.y );
                    coinZ.Add( allCoins[coin].transform.position.z );
                }
            }
            // The total counts every object tagged "Coins", while positions are stored only for
            // objects named exactly "Coins".
            gameStatus.SetTotalCoins( currentLevelProperties, allCoins.Length );
            gameStatus.SetRemainingCoinsPosition( currentLevelProperties, coinX, coinY, coinZ );
        }
        else
        {
            // Each scene coin is checked against every saved position; a coin with no match was
            // collected earlier.
            for (int coin = allCoins.Length - 1; coin >= 0; coin--)
            {
                bool isRemaining = false;

                for (int remaining = 0; remaining < remainingCoins.Count; remaining++)
                {
                    // Unity's Vector3 == compares within a small tolerance, so positions saved as
                    // three floats still match.
                    if (allCoins[coin].transform.position == remainingCoins[remaining])
                    {
                        isRemaining = true;
                        break;
                    }
                }
                if (!isRemaining)
                {
                    if (allCoins[coin].name == "Coins")
                    {
                        Destroy( allCoins[coin] );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called on level completion. Coins picked up during play are already gone, so the saved list
    /// shrinks to what is left. For example, 12 coins with 3 collected saves 9 positions.
    /// </summary>
    private void UpdateRemainingCoins()
    {
        GameObject[] allCoins = GameObject.FindGameObjectsWithTag( "Coins" );

        List<float> coinX = new List<float>();
        List<float> coinY = new List<float>();
        List<float> coinZ = new List<float>();

        for (int coin = 0; coin < allCoins.Length; coin++)
        {
            if (allCoins[coin].name == "Coins")
            {
                coinX.Add( allCoins[coin].transform.position.x );
                coinY.Add( allCoins[coin].transform.position.y );
                coinZ.Add( allCoins[coin].transform.position.z );
            }
        }

        gameStatus.SetRemainingCoinsPosition( currentLevelProperties, coinX, coinY, coinZ );
    }

    private void StartCountingGame(string currentInterface)
    {
        // Unsubscribes before anything else, so the event raised later by Trigger does not start a
        // second countdown.
        loader.onInterfaceWasLoaded -= StartCountingGame;
        if (showCounter)
        {
            StartTimeCounter();
            TeleportParticles();
        }
        else
        {
            ResumeMainGame();
        }
    }

    /// <summary>
    /// Plays the teleport sound and places the effect where a downward ray meets the "T4MObj"
    /// layer. If nothing is hit, the effect stays where it was instantiated. The truck is then
    /// shown and physics turned back on.
    /// </summary>
    private void TeleportParticles()
    {
        Singleton<GameManager>.Instance.GetSoundManager().AddFxSound( SoundNames.InGame_CarTeleport, false );
        GameObject explosionTeleport;
        explosionTeleport = Instantiate( Resources.Load("Particles/TeleportTruck") ) as GameObject;
        RaycastHit hit;
        if (Physics.Raycast( playerGo.transform.position, -Vector3.up, out hit, Mathf.Infinity, ( 1 << LayerMask.NameToLayer( "T4MObj" ) ) ))
        {
            Debug.DrawRay( playerGo.transform.position, -Vector3.up, Color.green );
            explosionTeleport.transform.position = hit.point;
        }
        explosionTeleport.transform.eulerAngles = Vector3.zero;

        foreach (SkinnedMeshRenderer skin in meshRenderer)
        {
            skin.enabled = true;
        }
        wheelsCar.SetActive( true );
        playerGo.rigidbody.isKinematic = false;
    }

    private void StoryPopupClosed(GameObject parent)
    {
        // Removes itself first so one subscription triggers one resume, like StartCountingGame but
        // without the teleport effect.
        loader.onPopupWasClosed -= StoryPopupClosed;
        if (showCounter)
        {
            StartTimeCounter();
        }
        else
        {
            ResumeMainGame();
        }
    }

    public void InitializareInterfata()
    {
        // The null check means the delayed Invoke from StartTimeCounter and the call from
        // ResumeMainGame build the interface only once.
        if(!inGameInterfaceGo)
        {
            Singleton<GameManager>.Instance.GetSoundManager().AddFxSound( SoundNames.HUD_Fx, false );
            inGameInterfaceGo = Instantiate( Resources.Load( "Interfaces/InGameInterface" ) ) as GameObject;
            inGameInterfaceGo.transform.position = new Vector3( 0, CameraManagerGlobal.guiCamera.transform.position.y, 0 );
            inGameInterface = inGameInterfaceGo.GetComponent<InGameInterfaceController>();
        
            // The acceleration arrow is shown once, because the saved flag is cleared straight
            // away.
            if (gameStatus.savedProperties.showAccTutorial)
            {
                tutorialManager.ShowAccelerationArrow( inGameInterface.accButton );
                gameStatus.savedProperties.showAccTutorial = false;
            }

            // Raises onInterfaceWasLoaded half a second later through Trigger, passing this
            // interface's name.
            Invoke( "Trigger", 0.5f );
        }
    }
    private void Trigger()
    {
        
        loader.TriggerInterfaceWasLoadedEvent( inGameInterfaceGo.name );
    }

    public void ShowFireArrow()
    {
        tutorialManager.ShowFireArrow( inGameInterface.fireButton );
    }

    public void ShowUpArrow()
    {
        tutorialManager.ShowArrawUp( inGameInterface.fireButton );
    }

    public void StartTimeCounter()
    {
        counter = Instantiate( Resources.Load( "Interfaces/TimeCounter" ) ) as GameObject;
        counter.transform.position = new Vector3( 0, CameraManagerGlobal.popupCamera.transform.position.y, 0 );
        counterAnimator = counter.GetComponent<Animator>();
        isCounting = true;
        // Makes Update skip one frame before it enables the new counter's animator.
        framesToInitiate = 1;
        // Builds the interface 2.5 scaled seconds into the countdown.
        Invoke( "InitializareInterfata", 2.5f );
    }

    public void ResumeMainGame()
    {
        // While an acceleration or fire arrow is still shown, time scale, car and timer are left
        // as they are; GoOnGameExitTutorial resumes them.
        if (!(tutorialManager.HasArrowAcc || tutorialManager.HasArrowFire))
        {
            ResumeGame();
            stopCar = false;
            ResumeTime();
        }

        InitializareInterfata();
        
        if (showCounter)
        {
            // Destroys the countdown object once it has finished.
            Destroy( counterAnimator.gameObject );
        }
    }

    public void SetCurrentCar(ICar currentCar)
    {
        // Removes the handlers from the previous car first, so the old car can no longer end the
        // level.
        if (playerController != null)
        {
            playerController.onFinishReached -= LevelComplete;
            playerController.onCarIsDead -= LevelFailed;
        }
        // The static tutorial event is removed before it is added again, so repeated car changes
        // leave one handler. Removing an absent handler does nothing.
        GenericCar.onNextTutorial -= Tutorial;

        playerController = currentCar;
        playerController.onFinishReached += LevelComplete;
        playerController.onCarIsDead += LevelFailed;
        GenericCar.onNextTutorial += Tutorial;
    }

    private void DisableLevelController()
    {
        onCarScriptChanged -= SetCurrentCar;
    }

    private void OnDestroy()
    {
        DisableLevelController();
        GenericCar.onNextTutorial -= Tutorial;
    }

    private void Tutorial()
    {
        // The transform tutorial shows once, because its saved flag is cleared before the
        // slow-down starts.
        if (gameStatus.savedProperties.showTransformTutorial)
        {
            gameStatus.savedProperties.showTransformTutorial = false;
            StartCoroutine( SlowDownForTutorial( "Tutorial_Transform" ) );
        }
    }

    public void ChopperTutorial()
    {
        StartCoroutine( SlowDownForTutorial( "Tutorial_Heli" ) );
    }

    private IEnumerator SlowDownForTutorial(string popupName)
    {
        // Subtracts the scaled deltaTime each frame, so the steps shrink as the scale drops. At 60
        // fps the first step is about 0.0167, and at scale 0.5 about 0.0083. It stops at 0.3 or
        // below, then pauses and opens the popup.
        while(Time.timeScale > 0.3f)
        {
            Time.timeScale -= Time.deltaTime;
            yield return null;
        }
        PauseGame();
        Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup( popupName, inGameInterfaceGo );
        inGameInterfaceGo.GetComponent<InGameInterfaceView>().DisableGenericInterfaceView();
    }

    public void ResumeWithScale()
    {
        // Every branch does the same thing: the scale jumps to 0.3 and ResumeFromTutorial ramps it
        // back to 1. The ResumeGame call is overwritten at once.
        if (IsTutorial)
        {
            if ( WhatTutorialType == TutorialType.tutorial_up)
            {
                ResumeGame();
                Time.timeScale = 0.3f;
                StartCoroutine( ResumeFromTutorial() );
            }
            else
            {
                ResumeGame();
                Time.timeScale = 0.3f;
                StartCoroutine( ResumeFromTutorial() );
            }
        }
        else
        {
            ResumeGame();
            Time.timeScale = 0.3f;
            StartCoroutine( ResumeFromTutorial() );
        }
    }

    private IEnumerator ResumeFromTutorial()
    {
        // Adds the scaled deltaTime each frame and clamps at 1. At scale 0.3 and 60 fps the first
        // step adds about 0.005.
        while (Time.timeScale < 1)
        {
            Time.timeScale += Time.deltaTime;
            if (Time.timeScale > 1)
            {
                Time.timeScale = 1;
            }
            yield return null;
        }
    }

    private void FixedUpdate()
    {
        // The car moves in the physics step normally and in Update under slow motion, so only one
        // of them calls Move.
        if(!GameManager.useSlowMotion)
        {
            
            timeForColectCoins += Time.deltaTime;
            if (startGame && playerController != null)
            {
                playerController.Move( playerInputController.GetInput() );
            }
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown( KeyCode.Escape ) && counterAnimator != null)
        {
            counterAnimator.enabled = true;
        }

       
        // A running average that halves the weight of older frames. It goes from 40 to 50 after a
        // 60 FPS sample, then to 55 after another.
        averageFPS = ( averageFPS + HUDFPS.FPS ) / 2;
        
        if( GameManager.useSlowMotion )
        {
            
            if ( startGame && playerController != null)
            {
                playerController.Move( playerInputController.GetInput() );
            }
        }

        // During the countdown, the animator and counter are re-enabled every frame until the
        // "Base Layer.Done" state is reached. Play then resumes and the frame skip is reset for
        // the next countdown.
        if (isCounting)
        {
            if( framesToInitiate > 0 )
            {
                --framesToInitiate;
                return;
            }

            counterAnimator.enabled = true;
            counter.SetActive( true );
            if (counterAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName( "Base Layer.Done" ))
            {
                isCounting = false;
                ResumeMainGame();
                framesToInitiate = 1;
            }
        }        
    }

    #endregion

    #region ActionsTutorial

    public void InGameTutorial()
    {
        IsTutorial = true;
        // Freezes time and holds the car until GoOnGameExitTutorial.
        PauseGame();
        stopCar = true;
    }

    public void GunGameTutorial()
    {
        IsTutorial = true;
    }

    public void GoOnGameExitTutorial()
    {
        IsTutorial = false;
        WhatTutorialType = TutorialType.tutorial_none;
        ResumeGame();
        stopCar = false;
        ResumeTime();
    }

    /// <summary>
    /// Unlike GoOnGameExitTutorial, this leaves Time.timeScale unchanged.
    /// </summary>
    public void GoOnGameExitWithOutTutorial()
    {
        IsTutorial = false;
        WhatTutorialType = TutorialType.tutorial_none;
        stopCar = false;
        ResumeTime();
    }

    #endregion

    #region GetComponents

    public TimeManager GetTimeManager()
    {
        return timeManager;
    }

    public IPlayerInput GetPlayerInputController()
    {
        return playerInputController;
    }

    public ICar GetPlayerController()
    {
        return playerController;
    }

    public TransformController GetTransformController()
    {
        return transformController;
    }

    #endregion

    #region OurMethods

    public void StartGame()
    {
        startGame = true;
        stopCar = false;
    }

    public void ResumeTime()
    {
        timeManager.ResumeTimer();
    }

    public void PauseGame()
    {
        Time.timeScale = 0.0f;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1.0f;
    }

    public void ResumeGameWithCounter()
    {
        // With the counter, the scale stays where it is until the countdown reaches Done and
        // ResumeMainGame sets it to 1.
        if (showCounter)
        {
            StartTimeCounter();
        }
        else
        {
            DebugMessages.Write( "TIME SCALE 1" );
            Time.timeScale = 1.0f;
        }
    }

    private void SetTargetNull()
    {
        carTransformManager.BeginTransform( 0 );
        // The camera is changed only while the car is alive.
        if( !carDead ) cameraManager.ChangeCamera( Keys.transformTruck );
    }

    public void LevelComplete()
    {
        // Unsubscribes first, so a repeated finish event does not run completion twice.
        playerController.onFinishReached -= LevelComplete;
        UpdateRemainingCoins();

        // Pack 4, world 2, level 4 opens the story popup instead of the level-completed popup.
        if (currentLevelProperties.currentPack == 4 && currentLevelProperties.currentWorld == 2 && currentLevelProperties.currentLevel == 4)
        {
            GameComplete();
        }
        else
        {
            loader.LoadPopup( PopupNames.LevelCompleted_Popup.ToString(), gameObject ); 
        }

        inGameInterface.DisableVIewInterface();
        inGameInterfaceGo.SetActive( false );

        // Coins, XP and the unlocked level are all updated before the single save below.
        gameStatus.savedProperties.coinsGlobal += coinsLocal;
        gameStatus.savedProperties.xpGlobal    += xpLocal;
        Debug.Log( "Completed level " + currentLevelProperties.currentPack + " " + currentLevelProperties.currentWorld + " " + currentLevelProperties.currentLevel );
        gameStatus.UnlockNextLevel();


        gameStatus.SaveGameStatus();

        SetTargetNull();

        stopCar = true;
    }

    public CurrentLevelProperties GetOldLevelProperties()
    {
        return oldLevelProperties;
    }

    public void GameComplete()
    {
        loader.LoadPopup( PopupNames.StoryTelling_PopupLevel.ToString(), gameObject );
    }

    public void GameOver()
    {
        loader.LoadInterfaceInNewScene( SceneNames.EmptyScene, GUIInterfaceNames.GameOver, true, LoadingDirection.Default );
        stopCar = true;
        SetTargetNull();
    }

    public void LevelFailed()
    {
        playerController.onCarIsDead -= LevelFailed;

        loader.LoadPopup( PopupNames.LevelFailed_Popup.ToString(), gameObject );

        inGameInterface.DisableVIewInterface();
        inGameInterfaceGo.SetActive( false );
        
        stopCar = true;
        SetTargetNull();
    }

    public void OutOfTime()
    {
        // The flag blocks repeated popups until ResumeOutOfTime clears it.
        if (!outOfTime)
        {
            inGameInterface.DisableVIewInterface();
            outOfTime = true;
            PauseGame();
            loader.LoadPopup( PopupNames.LevelFailedContinue_Popup.ToString(), null );
        }
    }

    public void ResumeOutOfTime()
    {
        // The game stays frozen while 10 is passed to UpdateTime and the countdown restarts; the
        // countdown's end sets the scale back to 1.
        Time.timeScale = 0;
        timeManager.UpdateTime( 10 );
        ResumeGameWithCounter();
        outOfTime = false;
    }

    public void LoadNextGameScene()
    {
        gameStatus.savedProperties.currentNumber += 1;
        // currentNumber goes up by one on every call. The skins change runs when it reaches 5 and
        // the upgrades change when it reaches 1, each only while its show flag is still set.
        if (gameStatus.savedProperties.currentNumber == 5 && gameStatus.savedProperties.showSkinsPopup)
        {
            gameStatus.savedProperties.carSkins[2] = 0;
            gameStatus.savedProperties.showSkinsPopup = false;
            Upgrades2Controller.showSkinsPrefab = true;
            Upgrades2View.showSkinsTutorial = true;
        }

        if (gameStatus.savedProperties.currentNumber == 1 && gameStatus.savedProperties.showUpgradesPopup)
        {
            gameStatus.savedProperties.carUpgrades[1][1][0] = -1;
            gameStatus.savedProperties.showUpgradesPopup = false;
            Upgrades2View.showUpgradesTutorial = true;
        }

        if (gameStatus.gameDone)
        {
            GameStatus.introIsPlaying = true;
            GameManager.firstRun = false;
            Singleton<GameManager>.Instance.SetInterfaceToLoad( MenuInterfaces.Null );
        }
        else
        {
            Singleton<GameManager>.Instance.SetInterfaceToLoad( MenuInterfaces.Upgrades2 );
        }

        // Progress is saved before the garage scene loads.
        gameStatus.SaveGameStatus();
        
        loader.LoadNewScene( SceneNames.Garage_Small.ToString(), true, LoadingDirection.Default );
    }
    #endregion
}
