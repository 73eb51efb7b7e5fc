/*
 * Runs the settings screen: music and effects volume, interface language, graphics quality and a
 * two-page view of options. Start hides all but the first page and starts a coroutine. Each frame,
 * that coroutine asks the GameManager for the input, sound and status managers until all three
 * exist. Only then does it look up the sliders and labels, subscribe the slider and button
 * handlers, and fill in the stored values. Volume handlers write to the sound manager and to the
 * in-memory saved properties. A language change also saves the game status at once. OnDestroy
 * removes the handlers only if they were added.
 */
using System;
using System.Collections;
using UnityEngine;




/// <summary>
/// Settings controller.
/// </summary>
public class SettingsController : GenericMenuInterfaceController
{
	//Quality Settings
	public SpriteRenderer[] qualityButtons;
	public Sprite lowTexture;
	public Sprite highTexture;
	
	/// <summary>
	/// Set by InitializePageSwap; its onButtonDown event drives ChangePages.
	/// </summary>
	protected IInput inputManager;
	public GameObject aboutusText;
	private Slider sliderMusic;
	private Slider sliderFx;
	private float offsetSlide = 0.4f;

	/// <summary>
	/// The SuportedLanguages enum values, filled by SetInitialLanguage. ChangeLanguage cycles
	/// through it, so ChangeLanguage depends on the coroutine having reached SetInitialLanguage.
	/// </summary>
	private Array values;
	private int currentLanguageIndex;
	
	// For pages slider
	private int currentItem = 0;
	/// <summary>
	/// The two option pages. currentItem indexes this array, and checkPage keeps only that entry
	/// active.
	/// </summary>
	private GameObject[] menuItems = new GameObject[2];
	private GameObject slideToMove;
	private ISound soundManager;

	private GameStatus gameStatus;
	private Camera activeCamera;
	private Vector3 mousePosition;
	private Vector3 mouseInitialPosition;
	private bool slidePressed = false;
	private bool firstPosition = false;	// Deal with the start click;
	private bool isSlide = false;
	
	private Transform musicBar;
	private Transform fxBar;

	private TextMesh languageText;
	private TextMesh musicText;
	private TextMesh fxText;
	private TextMesh pathText;
	private TextMesh backButtonText;

	/// <summary>
	/// Short codes for the language label, indexed by the integer value of
	/// TextManager.currentLanguage.
	/// </summary>
	private string[] languages = {"EN", "FR", "ES", "DE", "IT", "RU", "JP", "KR", "ZH", "PT"};

	/// <summary>
	/// Set to true by ChangeLanguage.
	/// </summary>
	private bool languageChanged;
	/// <summary>
	/// Keeps AddEvents from subscribing twice and lets OnDestroy unsubscribe only handlers that
	/// were actually added.
	/// </summary>
	private bool eventsAdded;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start( )
	{
		base.Start();

		gameObject.AddComponent<SettingsView>();

		menuItems[0] = GameObject.Find ("Page01");
		menuItems[1] = GameObject.Find ("Page02");

		// currentItem is still 0 here, so Page01 is shown and Page02 hidden.
		checkPage();

		// StartCar is triggered only while layer 0 of the platform animator is in Idle; in any
		// other state the trigger is not set.
		if(GameObject.Find ("RoundPlatform").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle")){
			GameObject.Find ("RoundPlatform").GetComponent<Animator>().SetTrigger(AnimTriggers.StartCar.ToString());
		}
		
		StartCoroutine("InitializePageSwap");

		

		aboutusText.SetActive(true);

	}
	

	/// <summary>
	/// Initializes the slider.
	/// </summary>
	/// <returns>The slider.</returns>
	IEnumerator InitializePageSwap( )
	{
		//Assurance that there are GameManager and inputManager objects
		inputManager = Singleton<GameManager>.Instance.GetInputManager();

		// Polls once per frame until a non-null manager is returned; every later step in this
		// coroutine dereferences these references.
		while( inputManager == null )
		{
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		
		soundManager = Singleton<GameManager>.Instance.GetSoundManager( );
		while( soundManager == null )
		{
			soundManager = Singleton<GameManager>.Instance.GetSoundManager( );
			yield return null;
		}
		
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus( ); 
		while( gameStatus == null )
		{
			gameStatus = Singleton<GameManager>.Instance.GetGameStatus( ); 
			yield return null;
		}
		
		activeCamera = CameraManagerGlobal.guiCamera;
		slideToMove = GameObject.Find("BG");
		sliderMusic = GameObject.Find("Music").GetComponent<Slider>();
		sliderFx = GameObject.Find("Fx").GetComponent<Slider>();
		
		// The bar child is scaled on x to show the slider value.
		musicBar = sliderMusic.gameObject.transform.FindChild("Settings_SliderBar");
		fxBar = sliderFx.gameObject.transform.FindChild("Settings_SliderBar");

		// AddEvents dereferences sliderMusic, sliderFx and inputManager, so it must run after
		// those are assigned above.
		AddEvents();

		languageText = GameObject.Find ("NextLanguage_Settings").GetComponent<TextMesh>();
		musicText = GameObject.Find ("MusicText").GetComponent<TextMesh>();
		fxText = GameObject.Find ("FxText").GetComponent<TextMesh>();
		pathText = GameObject.Find ("PathText").GetComponent<TextMesh>();
		backButtonText = GameObject.Find ("BackButtonText").GetComponent<TextMesh>();

		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().ChangeInterfaceName(TextIds.nameSettings_id, true);
		
		// The label text set in UpdateFlag needs the TextMesh lookups above, and
		// UpdateQualitySettings reads gameStatus.
		SetInitialSliderPosition();
		SetInitialLanguage();
		UpdateFlag();
		UpdateQualitySettings();
	}
	private void AddEvents(){
		if (!eventsAdded){
			eventsAdded = true;
			sliderMusic.onSlideWasMoved += ChangeMusic;
			sliderFx.onSlideWasMoved += ChangeFx;
			inputManager.onButtonDown += ChangePages;
		}
	}

	private void RemoveEvents(){
		eventsAdded = false;
		sliderMusic.onSlideWasMoved -= ChangeMusic;
		sliderFx.onSlideWasMoved -= ChangeFx;
		inputManager.onButtonDown -= ChangePages;
	}



	/// <summary>
	/// Any button other than the two page arrows is ignored here.
	/// </summary>
	private void ChangePages(GameObject button){
		if (button.name == AllButtons.NextPage_Settings.ToString()){
			MovePage(button.name);
		}
		if (button.name == AllButtons.PreviousPage_Settings.ToString()){
			MovePage(button.name);
		}
	}



	private void SetInitialSliderPosition( )
	{
		//Set the correct position for a slider and its bar without triggering its event

		sliderMusic.InitializareSlider( soundManager.GetMusicVolume() );
		sliderFx.InitializareSlider( soundManager.GetFxVolume() );
		// The bar width equals the volume; a music volume of 0.5 gives a bar at half its x scale.
		musicBar.localScale = (new Vector3(soundManager.GetMusicVolume(), 1f, 1f));
		fxBar.localScale = (new Vector3(soundManager.GetFxVolume(), 1f, 1f));
	}
	
	/// <summary>
	/// Handler for the music slider event. Only the in-memory saved property changes here; unlike
	/// ChangeLanguage, no SaveGameStatus call follows.
	/// </summary>
	public void ChangeMusic( float value )
	{
		musicBar.localScale = (new Vector3(value, 1f, 1f));
		soundManager.SetMusicVolume( value );
		//Save music value.
		gameStatus.savedProperties.musicVolume = value;
	}
	
	/// <summary>
	/// Mirrors ChangeMusic for the effects slider, its bar and the fxVolume property.
	/// </summary>
	void ChangeFx( float value )
	{
		fxBar.localScale = (new Vector3(value, 1f, 1f));
		soundManager.SetFxVolume( value );		
		//Save fx value.	
		gameStatus.savedProperties.fxVolume = value;
	}


	/// <summary>
	/// Checks the page.
	/// </summary>
	private void checkPage(){
		// Deactivates every page before the current one is reactivated, so exactly one page is
		// visible.
		for (int a = 0; a <= menuItems.Length - 1; a++){
			menuItems[a].SetActive(false);
		}
		
		menuItems[currentItem].SetActive(true);
	}
	/// <summary>
	/// Finds the current language's position in the enum by comparing names. If nothing matches,
	/// currentLanguageIndex keeps its previous value, which is 0 on first use.
	/// </summary>
	private void SetInitialLanguage(){
		values = Enum.GetValues(typeof(SuportedLanguages));

		for (int a = 0; a < values.Length; a++){
			if (values.GetValue(a).ToString() == TextManager.currentLanguage.ToString()){
				currentLanguageIndex = a;
			}
		}
		
	}


	private void UpdateFlag(){
		// The enum value is cast to int and used directly as an index into languages.
		languageText.text = languages[(int)TextManager.currentLanguage].ToString();
		musicText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.music_id.ToString());
		fxText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.soundFx_id.ToString());
		pathText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.settings_id.ToString());
		backButtonText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.backButton_id.ToString());
	}


	/// <summary>
	/// Steps through the enum values and wraps at both ends. With three values, index 2 + 1 = 3
	/// becomes 0, and 0 - 1 = -1 becomes 2. A step that overshoots lands at the opposite end, not
	/// at a modular position: with five values, 3 + 4 = 7 becomes 0.
	/// </summary>
	public void ChangeLanguage(int direction){
		currentLanguageIndex = currentLanguageIndex + direction;

		if (currentLanguageIndex >= values.Length){
			currentLanguageIndex = 0;
		}
		
		if (currentLanguageIndex < 0){
			currentLanguageIndex = values.Length - 1;
		}
		
		TextManager.currentLanguage = (SuportedLanguages)values.GetValue(currentLanguageIndex);
		
		// The language is stored as its integer enum value and written out immediately.
		gameStatus.savedProperties.language = (int)TextManager.currentLanguage;
		gameStatus.SaveGameStatus();

		UpdateFlag();

		languageChanged = true;
	}
	
	/// <summary>
	/// Compares literal strings that match the AllButtons names tested in ChangePages. With two
	/// pages, Next from page 1 wraps to 0 and Previous from page 0 wraps to 1. Any other string
	/// only re-runs checkPage.
	/// </summary>
	public void MovePage(string button){
		if (button == "NextPage_Settings"){
			if (currentItem < menuItems.Length-1){
				currentItem = currentItem + 1;
			} else {
				currentItem = 0; // reset the position
			}
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonArrow_Click, false);
		}
		if (button == "PreviousPage_Settings"){
			if (currentItem > 0){
				currentItem = currentItem - 1;
			} else {
				// reset to maximum position
				currentItem = menuItems.Length-1;
			}
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Sett_ButtonArrow_Click, false);
		}
		checkPage();
	}

	public void SetHighQuality( )
	{
		gameStatus.savedProperties.quality = 1;
		// Quality index 1 is high and 0 is low. The true argument lets Unity apply expensive
		// changes at once.
		QualitySettings.SetQualityLevel(gameStatus.savedProperties.quality, true );
		UpdateQualitySettings();
	}

	public void SetLowQuality( )
	{
		gameStatus.savedProperties.quality = 0;
		QualitySettings.SetQualityLevel(gameStatus.savedProperties.quality, true );
		UpdateQualitySettings();
	}
	
	/// <summary>
	/// The button whose index equals the saved quality gets highTexture and the rest get
	/// lowTexture. With quality 1, button 1 is highlighted and button 0 dimmed. Null entries are
	/// skipped.
	/// </summary>
	void UpdateQualitySettings( )
	{
		for( int i = 0; i < qualityButtons.Length; ++i ) {
			if( i == gameStatus.savedProperties.quality ) {
				if( qualityButtons[i] != null )			
					qualityButtons[i].sprite = highTexture;
			}
			else {
				if( qualityButtons[i] != null )			
					qualityButtons[i].sprite = lowTexture;
			}
		}
	}

	public override void OnDestroy ()
	{
		if (eventsAdded) RemoveEvents();
		base.OnDestroy ();
	}
}
