/*
 * Runs the shop screen: paged item lists with covers, and purchases through button names. Start
 * resets the slide state and starts a coroutine. Each frame, that coroutine waits for the input
 * manager, then reads the game status and marks sharing as available once the replay-bonus time
 * difference no longer holds a colon. A page change hides all pages, plays the reverse shop
 * animation and, one second later, shows the matching cover and the page object named "Page_N".
 * Coin purchases are settled on the spot. Every other purchase type opens a confirm popup.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopController : GenericMenuInterfaceController
{
	public GameObject[] covers;
	public GameObject[] pages;
	private GameObject itemsHolder;

	/// <summary>
	/// Set by Buy. 0 means a coin purchase went through and nothing needs confirming, 9 means too
	/// few coins, and 1–7 come from the pack and real-money item buttons. Any value other than 0
	/// opens the confirm popup.
	/// </summary>
	public static int PurchaseType = 0; 

	protected IInput inputManager;

	private int currentPage = 0;
	private float offsetSlide = 0.1f;
	private bool slidePressed = false;
	private bool isSlide = false;
	private Vector3 mousePosition;
	private Vector3 mouseInitialPosition;
	private bool firstPosition = false;	// Deal with the start click;
	private Animator movePage;
	
	/// <summary>
	/// The highest page index, not a page count: ChangePage wraps within 0..nrOfPages, so a value
	/// of 1 gives pages 0 and 1.
	/// </summary>
	private int nrOfPages = 1;

	private GameStatus gameStatus;

	private TextMesh[] Packs = new TextMesh[2];

	private Color unavailableColor;
	private GameObject PopupBg;
	
public override void Start( )
	{
		gameObject.AddComponent<ShopView>();

		base.Start();

		isSlide = false;
		firstPosition = false;
		slidePressed = false;
		currentPage = 0;
		unavailableColor = new Color(1f, 1f, 1f, 0.5f);
		itemsHolder = GameObject.Find ("ShopItems");
		movePage = GameObject.Find ("Shop").GetComponent<Animator>();

		StartCoroutine( InitializeShop( ) );
	}
	
	IEnumerator InitializeShop( )
	{
		//Assurance that there are GameManager and inputManager objects
		
		inputManager = Singleton<GameManager>.Instance.GetInputManager();

		// Polls each frame until the GameManager returns an input manager; gameStatus below is
		// read once, without waiting.
		while( inputManager == null )
		{
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus( ); 

		string diff = ReplayBonusManager.GetTimeDifference();
		
		// A time difference that contains a colon counts as time still to wait and is only logged.
		// Any other string sets fbShareAvailable.
		if (diff.Contains(":")){
			Debug.Log("wait: " + diff);
		}else{
			gameStatus.savedProperties.fbShareAvailable = true;
		}
		
		EnableInterface();
		CheckPage();
	}



	public void EnableInterface(){
		

	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	void DisablePages(){
		for (int a = 0; a < pages.Length; a++){
			pages[a].SetActive(false);
		}
	}

	void EnablePage(string _currentPage){
		for (int a = 0; a < pages.Length; a++){
			if (pages[a].name == _currentPage){
				pages[a].SetActive(true);
			} else {
				pages[a].SetActive(false);
			}
		}
	}

	/// <summary>
	/// With nrOfPages at 1, page 1 + 1 = 2 wraps to 0, and page 0 - 1 = -1 wraps to 1.
	/// </summary>
	public void ChangePage(int direction){
		currentPage += direction;
		
		if (currentPage < 0){
			currentPage = nrOfPages;
		}
		
		if (currentPage > nrOfPages){
			currentPage = 0;
		}
		
		DisablePages();
		movePage.SetTrigger(AnimTriggers.ReverseAnimationShop.ToString());

		// The pages stay hidden for one second while the reverse animation plays; after that,
		// ActivateObjects shows the new page.
		StartCoroutine(ActivateObjects());
	

	}

	IEnumerator ActivateObjects(){
		
		yield return new WaitForSeconds(1f);
		CheckPage();
		// Page objects must be named "Page_" followed by their index for EnablePage to find them.
		EnablePage ("Page_"+ (currentPage).ToString());
		
	}

	/// <summary>
	/// Takes the number after the first underscore, so "Page_1" selects page 1. The name must
	/// contain an underscore. If the suffix is not a number, TryParse sets currentPage to 0.
	/// </summary>
	public void ChangePage(string pageName){
		int.TryParse(pageName.Split('_')[1], out currentPage);

		DisablePages();
		movePage.SetTrigger(AnimTriggers.ReverseAnimationShop.ToString());
		StartCoroutine(ActivateObjects());
	}


	/// <summary>
	/// Shows the renderer only on the cover whose index equals currentPage.
	/// </summary>
	private void CheckPage(){
		for (int a = 0; a < covers.Length; a++){
			if (a == currentPage){

				covers[a].renderer.enabled = true;
			} else {

				covers[a].renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Shows the loading indicator, places a background popup at the popup camera's height, starts
	/// a linear fade tween on it and blocks interface clicks. BuyProcessCompleted reverses all of
	/// this and destroys the background.
	/// </summary>
	private void BuyProcessStarted()
	{
		Debug.Log ("disable shop");

		
		DebugMessages.Write("buy process started");
		GeneralFunctions.StartLoadingIndicator();//show loading indicator

		PopupBg = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Loading/PopupBg")); //black background
		PopupBg.transform.position = new Vector3(0f, CameraManagerGlobal.popupCamera.transform.position.y, 0f);
		Singleton<GameManager>.Instance.GetTweenAnimationManager().MakeTween(FadeTween.FadeFrom, PopupBg, 0.0f, 0.5f, iTween.EaseType.linear,
		                                                    "OnCompleteTween", null, 0.0f, string.Empty);

		correspondingView.DisableGenericInterfaceClicks( );
	}
	
	private void BuyProcessCompleted()
	{
		Debug.Log ("enable shop");
		
		GeneralFunctions.StopLoadingIndicator();//stop showing loading indicator
		UnityEngine.Object.Destroy(PopupBg);
		correspondingView.EnableGenericInterfaceClicks();
		
	}


	/// <summary>
	/// Pack and real-money item names only set PurchaseType. Coin items cost 400 coins (power,
	/// repair) or 600 coins (time) and add 5 to the item count; for example, 450 coins buying power
	/// leaves 50 coins and adds 5 power items. An unknown name leaves PurchaseType at its previous
	/// value.
	/// </summary>
	public void Buy(string buttonName){
		switch (buttonName){
		case "pack1": PurchaseType = 1; break;
		case "pack2": PurchaseType = 2; break;
		case "pack3": PurchaseType = 3; break;
		case "pack4": PurchaseType = 4; break;
		case "Item_Power_RMB": PurchaseType = 5; break;
		case "Item_Power_Coin":
			if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal >= 400){
				PurchaseType = 0;
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount = Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount + 5;
				gameStatus.ReceiveCoins(-400);
			} else {
				PurchaseType = 9;
			}
			break;

		case "Item_Repair_RMB": PurchaseType = 6; break;
		case "Item_Repair_Coin":
			if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal >= 400){
				PurchaseType = 0;
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount = Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount + 5;
				gameStatus.ReceiveCoins(-400);
			} else {
				PurchaseType = 9;
			}
			break;

		case "Item_Time_RMB": PurchaseType = 7; break;
		case "Item_Time_Coin": 
			if (Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal >= 600){
				PurchaseType = 0;
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount = Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount + 5;
				gameStatus.ReceiveCoins(-600);
			} else {
				PurchaseType = 9;
			}
			break;
	}
		
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound( SoundNames.Buttons_Small, false );

		// Any nonzero type, including 9, hides this view and loads the confirm popup with this
		// object as its owner.
		if(PurchaseType != 0)//if purchase -> open confirm pop-up
		{
			correspondingView.DisableGenericInterfaceView();
			Singleton<GameManager>.Instance.GetAssetLoader().LoadPopup(PopupNames.Confirm_Popup.ToString(), gameObject);
		}

		// Saves the game status on every call, whether or not anything was bought.
		Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();

		Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
		
	}

	/// <summary>
	/// Returns the view.
	/// </summary>
	public void ReturnView( )
	{
		
		correspondingView.EnableGenericInterfaceView();
	}



	private void ShowMessage(string message)
	{
		DebugMessages.Write("ShowMessage "+message);
		LoadPopup(PopupNames.Info_PopUp.ToString(), gameObject);
		// Relies on LoadPopup having created an object named "Info_PopUp" by the time of this
		// lookup.
		GameObject.Find("Info_PopUp").GetComponent<InfoPopUp>().SetText(message);
	}
}
