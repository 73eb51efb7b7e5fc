/*
 * Boots the game from one persistent object. Start builds the save, text, loader, tween, input and
 * sound managers, plus the optional cloud-save, logo and video managers chosen by inspector flags,
 * and then calls StartGameManager. That method loads the saved GameStatus, applies volume,
 * language and quality from it, and begins the intro chain of publisher video, developer logo and
 * title scene. The chain runs on events: the video callback leads to the logo, the logo callback
 * raises logoClosed, and Update turns that into videoClosed and then loads the cinematic or title
 * scene. Other code reaches each manager through the Get methods on the singleton instance.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{

    /// <summary>
    /// These three flags are static, so they are shared across the whole process and read without
    /// going through the instance; nothing in this class changes them.
    /// </summary>
    public static bool useSlowMotion=false;
    public static bool slowEnvironment;
    public static bool useCameraMotion=false;
    /// <summary>
    /// When set, StartGameManager starts the sound manager with zero effect and music volume
    /// instead of the saved volumes.
    /// </summary>
    public bool muteSound = false;

    private bool showCinematic;
    
    public bool onScreenDebug=false;
    
    /// <summary>
    /// Read once in Start: when true, every PlayerPrefs key is deleted before the SaveManager is
    /// created, so the load that follows starts from empty prefs.
    /// </summary>
    public bool clearData=false;
    
    /// <summary>
    /// Inspector switches read in Start; each one decides whether the matching optional manager is
    /// created and whether StartGameManager checks for it.
    /// </summary>
    public bool cloudSave = false;
    
    public bool multilanguage = false;
    
    public bool showLogo = false;
    
    public bool showVideo = false;
    
    /// <summary>
    /// When false, the intro ends by firing the loader's interface-loaded event instead of loading
    /// titleScreenScene.
    /// </summary>
    public bool showTitleScreen=false;
    public SceneNames titleScreenScene;
    public GameObject logo;
    
    public GameObject videoPublisher;
    
    /// <summary>
    /// Copied into interfaceToLoad after the title scene load is requested, where
    /// GetInterfaceToLoad hands it out.
    /// </summary>
    public MenuInterfaces menuToLoad;
    
    /// <summary>
    /// Only matters when useAds is true: then it skips the full-screen ad step and marks the intro
    /// as finished at once.
    /// </summary>
    public bool amazon = false;
    
    /// <summary>
    /// Service references filled by the Set methods; the Get methods hand them out and only log
    /// when one is null.
    /// </summary>
    private SaveManager saveManger;
    private ICloudSave<SavedProperties> cloudSaveManager;
    private IMultilanguage textManager;
    private ILogo logoManager;
    private IVideo videoManager;
    private ILoader assetsLoader;
    private ITweenAnimation tweenAnimationManager;
    private IInput inputManager;
    private ISound soundManager;

    private IMenuController menuController;
    
    private GameStatus gameStatus;
    
    /// <summary>
    /// Copies of the inspector switches made by SetGameManagerProperties; StartGameManager checks
    /// these, not the public fields.
    /// </summary>
    private bool useCloudSave;
    private bool useMultilanguage;
    	internal bool useAds=false;
    private bool useLogo;
    private bool useVideo;

    /// <summary>
    /// Raised by the load and language callbacks once they report completion.
    /// </summary>
    private bool saveLoaded = false;
    private bool languageLoaded = false;

    /// <summary>
    /// Hand-off flags between the callbacks and Update: the logo callback raises logoClosed, Update
    /// consumes it and raises videoClosed, and Update consumes that to leave the intro. Each is
    /// cleared as soon as it is read so its step runs once.
    /// </summary>
    private bool adClosed;
    private bool logoClosed = false;
    private bool videoClosed = false;

    public static bool firstRun;
    
    internal LoadingDirection defaultDirection= LoadingDirection.TopToBottom;

    /// <summary>
    /// Order matters here: clearData wipes PlayerPrefs before the SaveManager exists, and every
    /// manager must be set before StartGameManager, which only logs when one is missing.
    /// </summary>
    void Start()
    {
        
        
        // Ensures the game starts at normal speed whatever time scale was in effect before.
        Time.timeScale=1.0f;
        // Keeps this object, and every component added to it below, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        
        // Stops the screen from dimming for the whole session.
        Screen.sleepTimeout=SleepTimeout.NeverSleep;

        DebugMessages.printToScreen=onScreenDebug;
        if(onScreenDebug){
            gameObject.AddComponent<DebugMessages>();
        }
        SetGameManagerProperties(cloudSave, multilanguage, showLogo, showVideo );

        if(cloudSave){
            SetCloudSaveManager(new CloudSaveManager());
        }
        if(multilanguage){
            SetTextManager(new TextManager());
        }
        if(showLogo){
            SetLogoManger(gameObject.AddComponent<LogoManager>());    
        }
        if(showVideo){
            SetVideoManager(gameObject.AddComponent<VideoManager>()); 
        }
        if(clearData)
        {    
            Debug.Log("DELETE SAVE");
            PlayerPrefs.DeleteAll();
        }
        SetSaveManager(new SaveManager());

        SetAssetLoader(gameObject.AddComponent<AssetsLoaderManager>());
        SetTweenAnimation(new TweenManager());
        SetInputManager(gameObject.AddComponent<InputManager>());

        // The text manager is created here even when multilanguage is false, replacing any made
        // above, so textManager is set for ReadXML below and for the language calls in
        // StartGameManager.
        SetTextManager(new TextManager());

        SetSoundManager(gameObject.AddComponent<SoundManager>());

        // Reads the text table named GameTextXML before StartGameManager picks the current
        // language.
        textManager.ReadXML("GameTextXML");

        StartGameManager();



    }
    void OnEneble(){
    }

    /// <summary>
    /// Removes the load and logo callbacks so a disabled manager no longer reacts to them; those
    /// handlers also remove themselves when they fire.
    /// </summary>
    void OnDisable(){
        if(saveManger!=null)
            saveManger.onLoadingDone-=LocalLoadingIsDone;                
        
        if(logoManager!=null)
            logoManager.onLogoAnimationComplete-=LogoAnimationIsComplete;
    }
    /// <summary>
    /// Only stores the switches and creates nothing, so the matching Set method must still be
    /// called for each enabled feature.
    /// </summary>
    public void SetGameManagerProperties(bool _useCloudSave, bool _useMultilanguage, bool _useLogo, bool _useVideo){
        useCloudSave=_useCloudSave;
        useMultilanguage=_useMultilanguage;
        useLogo=_useLogo;
        useVideo = _useVideo;
    }
    public void SetSaveManager(SaveManager _saveManager){
        this.saveManger=_saveManager;
    }
    public SaveManager GetSaveManager(){
        return saveManger;
    }
    
    public void SetAssetLoader(ILoader _assetLoader){
        assetsLoader=_assetLoader;
    }
    /// <summary>
    /// Like most getters here, it logs when the reference is missing but still returns null, so
    /// callers must check.
    /// </summary>
    public ILoader GetAssetLoader(){
        if(assetsLoader==null){
            Debug.Log(this+"assetsLoader is null");
        }
        return assetsLoader;
    }
    public void SetTweenAnimation(ITweenAnimation _tweenAnimation){
        this.tweenAnimationManager=_tweenAnimation;
    }
    public ITweenAnimation GetTweenAnimationManager(){
        if(tweenAnimationManager==null){
            Debug.Log(this+"tweenAnimationManager is null");
        }
        
        return tweenAnimationManager;
    }
    public void SetCloudSaveManager(ICloudSave<SavedProperties> _saveManager){
        this.cloudSaveManager=_saveManager;
    }
    public ICloudSave<SavedProperties> GetCloudSaveManager(){
    
        if(cloudSaveManager==null){
            Debug.Log(this+"cloudSaveManager is null");
        }
        else{
            Debug.Log(this+"cloudSaveManager is valid");
        }
        return cloudSaveManager;
    }
    public void SetTextManager(IMultilanguage _textManager){
        this.textManager=_textManager;
    }
    public IMultilanguage GetTextmanager(){
        if(textManager==null)Debug.Log(this+"textManager is null");       
        return this.textManager;
    }
    public void SetLogoManger(ILogo _logoManager){
        this.logoManager=_logoManager;
    }
    public ILogo GetLogoManager(){
        return this.logoManager;
    }
    
    
    public void SetVideoManager(IVideo _videoManager){
        this.videoManager=_videoManager;
    }
    public IVideo GetVideoManager(){
        if(videoManager==null){
            Debug.Log(this+"videoManager is null");
        }
        else{
            Debug.Log(this+"logoManager is valid");
        }
        return this.videoManager;
    }
    public void SetInputManager(IInput _inputManager){
        inputManager=_inputManager;
    }

    public IInput GetInputManager(){
        if(inputManager==null)
            Debug.Log(this+"inputManager is null");
        
        return this.inputManager;
    }
    
    public void SetSoundManager(ISound _soundManager){
        this.soundManager = _soundManager;
    }
    
    public ISound GetSoundManager(){
    
        if(soundManager==null)Debug.Log(this+"soundManager is null");
            
        return this.soundManager;
    }
    public void SetMenuManager(IMenuController _menuController){
        this.menuController=_menuController;
    }
    
    public IMenuController GetMenuManager(){
        if(menuController==null)Debug.Log(this+"menuController is null");
        return this.menuController;
    }
    public void SetGameStatus(GameStatus _gameStatus){
        this.gameStatus=_gameStatus;
    }
    
    public GameStatus GetGameStatus(){
        return this.gameStatus;
    }
    public void SetInterfaceToLoad(MenuInterfaces _interfaceToLoad){
        this.interfaceToLoad=_interfaceToLoad;
    }
    private MenuInterfaces interfaceToLoad;
    public MenuInterfaces GetInterfaceToLoad(){
        return this.interfaceToLoad;
    }
    /// <summary>
    /// Each check below only logs and does not return, so a missing manager shows up later as a
    /// null reference in the step that uses it.
    /// </summary>
    public void StartGameManager(){
        
        if(saveManger==null){
            Debug.LogError(this+" A valid implementation of ISave has not been set. \nPlease use SetGameManagerProperties to set one");
        }
        if(assetsLoader==null){
            Debug.LogError(this+" A valid implementation of ILoader has not been set. \nPlease use SetGameManagerProperties to set one");
        }
        if(useCloudSave & cloudSaveManager==null){
            Debug.LogError(this+" A valid implementation of IcloudSave has not been set. \nPlease use SetCloudSaveManager(ICloudSave<int> _saveManager) to set one");
        }
        if(useMultilanguage & textManager==null){
            Debug.LogError(this+" A valid implementation of IMultilanguage has not been set. \nPlease use SetTextManager(IMultilanguage _textManager) to set one");
        }
        if(useLogo & logoManager==null){
            Debug.LogError(this+" A valid implementation of ILogo has not been set. \nPlease use SetLogoManger(ILogo _logoManager) to set one");
        }
        

        if(useVideo & videoManager==null){
            Debug.LogError(this+" A valid implementation of IVideo has not been set. \nPlease use SetVideoManager(IVideo _videoManager) to set one");
        }
        
        DebugMessages.Write("Start game manager");
        
        // The cloud path also loads the local save, so gameStatus is set before everything below
        // reads it.
        if(useCloudSave)LoadCloudData();  
        else LoadLocalData();

        // Sound is attached to the GUI camera's object, so CameraManagerGlobal.guiCamera has to be
        // set before this runs; the volumes come from the save loaded just above.
        if(!muteSound)
            soundManager.InitializeSoundManager(CameraManagerGlobal.guiCamera.gameObject, gameStatus.savedProperties.fxVolume, gameStatus.savedProperties.musicVolume, gameObject.GetComponent<AllSounds>());
        else 
            soundManager.InitializeSoundManager(CameraManagerGlobal.guiCamera.gameObject, 0, 0, gameObject.GetComponent<AllSounds>());
        
        
        if(useMultilanguage)SetCurrentLanguage(); 
        else languageLoaded=true;

        // Runs after the save load because it reads, and may write, the saved quality.
        SetCurrentQuality();
        
        InstantiateGamePlugins();
        
        // -1 marks a language never chosen; the device language is stored in its place, so the
        // next save keeps it.
        if(gameStatus.savedProperties.language ==-1){
            gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage();
        }
        // The stored int is cast back to the supported-language enum, so it has to be one of that
        // enum's values.
        textManager.SetCurrentLanguage((SuportedLanguages)gameStatus.savedProperties.language);
        
        // Starts the intro chain; the rest of startup happens in the callbacks and Update.
        ShowPublisherVideo();
    }
    
    private void AdClosed(){
        adClosed=true;
        videoClosed=true;
    }
    
    /// <summary>
    /// Advances the intro one step per raised flag; each flag is cleared before its step so the
    /// step runs once.
    /// </summary>
    void Update(){
        
        if(logoClosed){
            
            logoClosed=false;
           
            // With ads on and amazon off, only a log runs here and videoClosed stays false, so the
            // title step below does not run from this path.
            if(useAds){
                if(amazon){
                    adClosed=true;
                    videoClosed=true;
                }else{
                    Debug.Log("SHOW FULL SCREEN AD");
                }
            }else{
                adClosed=true;
                videoClosed=true;
            }
        }
        
        if(videoClosed){
            
            videoClosed=false;
            if(showTitleScreen){
                DebugMessages.Write("Show Title Screen");
                showCinematic = gameStatus.savedProperties.showCinematic;
                if(showCinematic){
                    try{
                        // Takes the first two dot-separated parts of the OS string, e.g. "X 9.3.2"
                        // gives "X 9.3"; the result is only logged, and the empty catch covers
                        // strings with fewer than two parts.
                        string version = SystemInfo.operatingSystem.Split('.')[0]+"."+SystemInfo.operatingSystem.Split('.')[1];
                        DebugMessages.Write(version);
                    }catch{
                        
                    }
                    // Cleared in memory before the cinematic loads so this flag does not choose
                    // the cinematic again; the change lasts only if the status is saved later.
                    gameStatus.savedProperties.showCinematic = false;
                   
                    // The cinematic is loaded directly with Application.LoadLevel, not through the
                    // assets loader used for the title scene.
                    Application.LoadLevel(SceneNames.IntroCinematic.ToString());
                }else{

                    assetsLoader.LoadNewScene(titleScreenScene.ToString(), true, LoadingDirection.Default);
                }
                // Runs on both branches, after the scene load has been requested.
                SetInterfaceToLoad(menuToLoad);
            }
            else{
                Debug.Log("NOT FIRST SCENE");
                // After a one-second delay, StartFromAnotherScene tells listeners that an
                // interface has loaded, passing null.
                Invoke("StartFromAnotherScene", 1);
            }
        }
        
    }
    
    private void OnUserLoggedIn(){
        
    }
    
    private void StartFromAnotherScene(){
        
        assetsLoader.TriggerInterfaceWasLoadedEvent(null);
    }
    private void ShowPublisherVideo(){
        // EndPublisherVideo stays subscribed. The video manager is never cleared here, so the
        // chain continues no matter how ShowVideo ends. Without a video the logo comes next.
        if(videoManager==null){
            EndPublisherVideo();
            return;
        }
        videoManager.onVideoComplete+=EndPublisherVideo;
        videoManager.ShowVideo();
    }
    private void EndPublisherVideo(){
        ShowDeveloperLogo();
    }
    private void ShowDeveloperLogo(){
        // The logo prefab is created before the animation starts so the logo manager has something
        // to animate. Without a logo Update moves on as if it had closed.
        if(logoManager==null){
            logoClosed=true;
            return;
        }
        Instantiate(logo);
        logoManager.onLogoAnimationComplete+=LogoAnimationIsComplete;
        logoManager.ShowLogo();
    }
    
    private void InstantiateGamePlugins(){
        DebugMessages.Write("Instantiate game plugins");
    }
    
    /// <summary>
    /// Fills an unset language with the device language, then selects EN; StartGameManager later
    /// selects the saved language, which replaces this choice.
    /// </summary>
    private void SetCurrentLanguage(){
        if(gameStatus.savedProperties.language==-1){
            
            gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage();
        }
        textManager.SetCurrentLanguage(SuportedLanguages.EN);
    }
    
    /// <summary>
    /// -1 means no quality chosen yet; a GPU check picks level 1 or 0 once and stores it in the
    /// save so later runs reuse it. The stored level is then applied with expensive changes
    /// allowed.
    /// </summary>
    private void SetCurrentQuality(){
        
        if(gameStatus.savedProperties.quality==-1){
            if(DeviceChecking.GPUCapability()){
                DebugMessages.Write("HIGH QUALITY");
                gameStatus.savedProperties.quality=1;
            }
            else{
                DebugMessages.Write("LOW QUALITY");
                gameStatus.savedProperties.quality=0;
            }
            
        }
        DebugMessages.Write("QUALITY: "+gameStatus.savedProperties.quality);
        QualitySettings.SetQualityLevel(gameStatus.savedProperties.quality, true);
    }
    
    /// <summary>
    /// The local save is loaded at once so gameStatus exists for the rest of StartGameManager,
    /// while the cloud result arrives later through CloudLoadingIsDone.
    /// </summary>
    private void LoadCloudData(){
        
        cloudSaveManager.onCloudLoadingDone+=CloudLoadingIsDone;
        LoadLocalData();
    }
    
    /// <summary>
    /// The handler is attached before Load so a completion raised during the load is still caught.
    /// A new GameStatus replaces any earlier one, so a reload never merges packs into an old list.
    /// </summary>
    private void LoadLocalData(){
        saveManger.onLoadingDone+=LocalLoadingIsDone;
        
        SetGameStatus(new GameStatus());
        // The plain Load returns the SavedProperties part; the cast selects the SavedPacks load of
        // the same manager.
        gameStatus.LoadGameStatus(saveManger.Load(), ((ISave<SavedPacks>)saveManger).Load());
    }
    
    private void VideoIsComplete(){
         DebugMessages.Write("Video closed event received ");
         videoClosed=true;
         videoManager.onVideoComplete-=VideoIsComplete;
         videoManager.DestroyVideo();
         videoManager = null;
    }
    
    /// <summary>
    /// Removes its own subscription and drops the logo manager, so a second completion event cannot
    /// reach this handler; Update picks up the flag on its next run.
    /// </summary>
    private void LogoAnimationIsComplete(){
        DebugMessages.Write("Logo closed event received ");
        logoClosed=true;
        logoManager.onLogoAnimationComplete-=LogoAnimationIsComplete;
        logoManager.DestroyLogo();
        logoManager = null;
    }
    
    private void LanguageSetIsDone(LanguageMessages error){
        DebugMessages.Write("Language set event received ->"+error);
        languageLoaded=true;
    }
    
    /// <summary>
    /// Runs once, because it unsubscribes first. On failure the local save is loaded again, which
    /// swaps in a fresh GameStatus built from local data.
    /// </summary>
    private void CloudLoadingIsDone(LoadMessages error){
        cloudSaveManager.onCloudLoadingDone-=CloudLoadingIsDone;
        
        DebugMessages.Write("cloud load event received-> "+error);
        
        if(error==LoadMessages.SUCCESS){
            saveLoaded=true;
        }else{
            LoadLocalData();
        }
    }
    
    /// <summary>
    /// Unsubscribes so it runs once per LoadLocalData; any result other than SUCCESS leaves
    /// saveLoaded false.
    /// </summary>
    private void LocalLoadingIsDone(LoadMessages error){
        
        saveManger.onLoadingDone-=LocalLoadingIsDone;
        DebugMessages.Write("load event received-> "+error);
        
        if(LoadMessages.SUCCESS==error){
            saveLoaded=true;
        }
    }
    void OnGUI(){
    
    }
}
