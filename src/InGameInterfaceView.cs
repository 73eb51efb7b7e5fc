/*
 * Drives the in-game HUD. A coroutine waits for the level's player controller and time manager,
 * finds the HUD text, mask and bar objects by name, and only then sets loadingComplete, so Update
 * starts redrawing the clock, coins and XP each frame. Collection events from the player
 * controller and life changes from GenericCar reach this view only while it is enabled, because
 * the enable and disable overrides add and remove those handlers. The three item buttons spend
 * saved counts and save the game status, then start a boost, repair or extra-time effect; when the
 * count is zero, they pause the level and open a confirm popup instead. The run's coin and XP
 * tallies live in static fields on LevelController, which setup resets to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameInterfaceView : GenericInterfaceView
{
	private TextMesh lifeText;
	private TextMesh coinsText;
	private TextMesh timeText;
	private TextMesh XPText;
	
	private ICar playerController;
	private TimeManager timeManager;
	private bool loadingComplete = false;
	
	private PlayerInputView playerInputView;
	
	private InGameInterfaceController inGameInterfaceController;
	
	private GameObject healthBar;
	
	/// <summary>
	/// Saved coin total read once at setup; the HUD shows it plus the coins picked up in this run.
	/// </summary>
	public static float totalCoins;
	
	private TextMesh item1Text;
	
	private TextMesh item2Text;
	
	private TextMesh item3Text;

	private RectMaskEffect item1Mask;

	private RectMaskEffect item2Mask;

	private RectMaskEffect item3Mask;
	
	private GameObject effectParent;
	
	/// <summary>
	/// Set by ItemCD for one second after a press, so a second press on the same item within that
	/// second returns early.
	/// </summary>
	private bool item1Disable;
	
	private bool item2Disable;
	
	private bool item3Disable;
	
	private GameObject powerEffect;
	
	private GameObject hpEffect;
	
	private GameObject timeEffect;
	
	/// <summary>
	/// Keeps UpdateLife from starting a second RemoveDamageIndicator while one is already counting
	/// down.
	/// </summary>
	private bool damageIsActive;
	
	/// <summary>
	/// Seconds left before the damage indicator hides; each hit resets it to 0.5.
	/// </summary>
	private float timeTodestroy;
	
	/// <summary>
	/// Original clock colour, captured at setup so Update can restore it after the red warning.
	/// </summary>
	private Color timeColor;
	
	public override void Start()
	{	
		base.Start();
		StartCoroutine(InitializeInGameInterfaceView());
	}

	/// <summary>
	/// Polls once per frame until LevelController can supply both the player controller and the
	/// time manager, because either may not exist yet when this view starts.
	/// </summary>
	IEnumerator InitializeInGameInterfaceView()
	{
		playerController=Singleton<LevelController>.Instance.GetPlayerController();
		while(playerController==null)
		{
			playerController=Singleton<LevelController>.Instance.GetPlayerController();
			yield return 0;
		}
		
		timeManager=Singleton<LevelController>.Instance.GetTimeManager();
		while(timeManager==null)
		{
			timeManager=Singleton<LevelController>.Instance.GetTimeManager();
			yield return 0;
		}
		
		inGameInterfaceController=gameObject.GetComponent<InGameInterfaceController>();
		totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();

		// Zeroes the run's static tallies so a new level never starts with the previous level's
		// coins or XP.
		LevelController.xpLocal = 0;
		LevelController.coinsLocal = 0;
		
	
		lifeText=GameObject.Find("HealthText").GetComponent<TextMesh>();
		coinsText=GameObject.Find("CoinsText").GetComponent<TextMesh>();
		timeText=GameObject.Find("TimeText").GetComponent<TextMesh>();
		timeColor=timeText.color;
		XPText=GameObject.Find("XPText").GetComponent<TextMesh>();
		
		item1Text=GameObject.Find("Item1Num").GetComponent<TextMesh>();
		
		item2Text=GameObject.Find("Item2Num").GetComponent<TextMesh>();
		
		item3Text=GameObject.Find("Item3Num").GetComponent<TextMesh>();

		// Needs item1Text to item3Text assigned first, because it writes into all three.
		UpdateItemCount();

		item1Mask=GameObject.Find("IconMask1").GetComponent<RectMaskEffect>();

		item2Mask=GameObject.Find("IconMask2").GetComponent<RectMaskEffect>();

		item3Mask=GameObject.Find("IconMask3").GetComponent<RectMaskEffect>();

		healthBar = GameObject.Find("Health_Bar");

		effectParent=GameObject.Find("HUDEffect");
		coinsText.text=LevelController.coinsLocal.ToString();
		XPText.text=LevelController.xpLocal.ToString();
		
		playerController.InitializePositionForColectables();
		
		playerInputView=GameObject.Find("Truck").GetComponent<PlayerInputView>();
		playerInputView.InitializeButtonTransform();
		
		// From here on Update may touch timeManager and the text meshes; before this it skips its
		// work.
		loadingComplete = true;
		
		// Level indices are zero-based and shifted by one for display; pack 0, world 2 and level 4
		// show as "Pack1_World3_Level5".
		GameObject.Find("LevelNameText").GetComponent<TextMesh>().text="Pack"
			+ (Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties().currentPack+1) 
				+ "_World"+(Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties().currentWorld+1)
					+ "_Level"+(Singleton<GameManager>.Instance.GetGameStatus().GetCurretnLevelProperties().currentLevel+1);
	}
	
	
	/// <summary>
	/// Moves the collection handler from the old controller to the one LevelController now returns,
	/// so pickups keep counting after the car script changes.
	/// </summary>
	void CarScriptChanged(GenericCar currentCar)
	{
		playerController.onObjectColected -= UpdateColectables;
		playerController=Singleton<LevelController>.Instance.GetPlayerController();
		playerController.onObjectColected += UpdateColectables;
		playerController.InitializePositionForColectables();
	}
	
	void UpdateColectables(Colectables colectedObject)
	{
		if(colectedObject == Colectables.Coins)
		{
			LevelController.coinsLocal+=1;
		}
		if(colectedObject == Colectables.Artefact)
		{
			LevelController.xpLocal += 100;

			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Collect_Experience);
		}
		if(colectedObject == Colectables.TimeBonus)
		{
			Debug.Log("de modificat timpul");
			// UpdateTime adds its value to the clock, so a time bonus gives ten seconds.
			timeManager.UpdateTime(10f);
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		// While the time is zero or less, this shows "00:00" and calls OutOfTime on every frame.
		if(loadingComplete)
		{
			if(timeManager.GetFloatTime()<=0)
			{	
				timeText.text="00:00";
				Singleton<LevelController>.Instance.OutOfTime();
			}
			else if(timeManager.GetFloatTime()<=5)
			{	
				// Red for the last 5 seconds; added time that lifts the clock above them gives the
				// colour back.
				timeText.color=Color.red;
				timeText.text=timeManager.GetFormatedTime();
			}
			else
			{	
				timeText.color=timeColor;
				timeText.text=timeManager.GetFormatedTime();
			}
			
			// Example: 250 saved coins plus 3 picked up this run show as 253.
			coinsText.text=(totalCoins+LevelController.coinsLocal).ToString();
			
			XPText.text= LevelController.xpLocal.ToString();
		}
	}
	
	/// <summary>
	/// Expects the setup coroutine to have filled playerController, lifeText and healthBar. The
	/// viewIsEnabled check keeps a repeated enable from adding the same handlers twice.
	/// </summary>
	public override void EnableGenericInterfaceView()
	{
		DebugMessages.Write("EnableGenericInterfaceView"+gameObject.name);
		
		if(viewIsEnabled==false)
		{
			GenericCar.onLifeChanged+= UpdateLife;
			playerController.onObjectColected+= UpdateColectables;
			LevelController.onCarScriptChanged += CarScriptChanged;
			

			lifeText.text=Mathf.Round(LevelController.carLife).ToString();
			
			// The bar's x scale is life divided by 100, so 45 life gives a scale of 0.45; the y
			// and z scales are kept.
			healthBar.transform.localScale=new Vector3(LevelController.carLife/100f,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
		}
		base.EnableGenericInterfaceView();
	}
	
	public override void DisableGenericInterfaceView()
	{
		DebugMessages.Write("EnableGenericInterfaceView"+gameObject.name);
		GenericCar.onLifeChanged-= UpdateLife;
		playerController.onObjectColected-= UpdateColectables;
		LevelController.onCarScriptChanged -= CarScriptChanged;
		
		base.DisableGenericInterfaceView();
	}
	
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		// The pause menu opens only while no object named "TimeCounter(Clone)" exists in the
		// scene.
		if(button.name==AllButtons.MenuButton_InGameInterface.ToString()&&(!GameObject.Find("TimeCounter(Clone)")))
		{
			Debug.Log("Load popup");

			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonPause);
			
			Singleton<LevelController>.Instance.PauseGame();

			correspondingController.LoadPopup(PopupNames.InGameMenu_Popup.ToString(),gameObject);
		}
		if(button.name == AllButtons.InGameItem1.ToString())
		{
			if(!item1Disable)
			{
				// The one-second cooldown starts before the count is checked, so it also applies
				// when the press leads to the purchase popup.
				StartCoroutine(ItemCD(1));
			}
			else
			{
				return;
			}
			if(Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount>0)
			{

				// The count is saved right after it is spent, so a used item stays used even if
				// the level ends early.
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount-=1;
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				UpdateItemCount();

				item1Mask.StartMaskEffect();

				ItemManager.damageRate=1.2f;

				ItemManager.speedRate=1.2f;

				// A boost still running gives way to this one, which lasts its own ten seconds.
				StopCoroutine("ShowPowerUpEffect");
				StartCoroutine("ShowPowerUpEffect");

			}
			else
			{
				// Each item sets its own PurchaseType value before the confirm popup opens, so the
				// shop can tell which item is being bought.
				ShopController.PurchaseType=15;
				Singleton<LevelController>.Instance.PauseGame();
				correspondingController.LoadPopup(PopupNames.Confirm_Popup.ToString(),gameObject);
			}
		}
		if(button.name == AllButtons.InGameItem2.ToString())
		{
			if(!item2Disable)
			{
				StartCoroutine(ItemCD(2));
			}
			else
			{
				return;
			}
			if(Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount>0)
			{

				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount-=1;
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				UpdateItemCount();

				item2Mask.StartMaskEffect();

				// A negative damage amount heals the car by ItemManager.repairHp. The controller
				// is fetched fresh here, so the heal goes to the current car.
				Singleton<LevelController>.Instance.GetPlayerController().ApplyDamage(-ItemManager.repairHp);

				// Refreshes the text and bar from LevelController.carLife directly, instead of
				// waiting for a life-change event.
				lifeText.text=Mathf.Round(LevelController.carLife).ToString();
				healthBar.transform.localScale=new Vector3(LevelController.carLife/100f,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
				
				ShowHpUpEffect();
			}
			else
			{
				ShopController.PurchaseType=16;
				Singleton<LevelController>.Instance.PauseGame();
				correspondingController.LoadPopup(PopupNames.Confirm_Popup.ToString(),gameObject);
			}
		}
		if(button.name == AllButtons.InGameItem3.ToString())
		{
			if(!item3Disable)
			{
				StartCoroutine(ItemCD(3));
			}
			else
			{
				return;
			}
			if(Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount>0)
			{
				StartCoroutine(ItemCD(3));
				
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount-=1;
				Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
				UpdateItemCount();

				item3Mask.StartMaskEffect();

				timeManager.UpdateTime(ItemManager.addTime);

				ShowAddTimeEffect();
			}
			else
			{
				ShopController.PurchaseType=17;
				
				Singleton<LevelController>.Instance.PauseGame();

				correspondingController.LoadPopup(PopupNames.Confirm_Popup.ToString(),gameObject);
			}
		}
	}

	public void UpdateItemCount()
	{
		item1Text.text="x"+Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount.ToString();
		
		item2Text.text="x"+Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount.ToString();
		
		item3Text.text="x"+Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount.ToString();
	}
	
	/// <summary>
	/// Sets the flag of item i, waits one second of scaled time, then clears the flag. Values other
	/// than 1 to 3 match no case and change nothing.
	/// </summary>
	IEnumerator ItemCD(int i)
			{
				switch(i)
				{
				case 1:
				{
					item1Disable=true;
					break;
				}
					case 2:
					{
						item2Disable=true;
						break;
					}
					case 3:
					{
						item3Disable=true;
						break;
					}
				}
				yield return new WaitForSeconds(1f);
				switch(i)
				{
				case 1:
				{
					item1Disable=false;
					break;
				}
					case 2:
					{
						item2Disable=false;
						break;
					}
					case 3:
					{
						item3Disable=false;
						break;
					}
				}
			}


	IEnumerator ShowPowerUpEffect()
	{
		// Only one power effect object is kept; the old one is destroyed before a new one is made.
		if(powerEffect!=null)
		{
			Destroy(powerEffect);
		}
		powerEffect=Instantiate(Resources.Load<GameObject>("Effects/PowerEffect"),Vector3.zero,Quaternion.identity) as GameObject;
		powerEffect.transform.parent=effectParent.transform;
		powerEffect.transform.localPosition=Vector3.zero;
		powerEffect.transform.localScale=Vector3.one;

		float lastSecondTime=0;
		
		float lastFrameTime=0;

		// The label counts down once per second from 10. The loop breaks when the count reaches 0,
		// so the boost lasts about ten seconds.
		int secondsLeft=10;

		int frameIndex=1;

		SpriteRenderer sr = powerEffect.GetComponentInChildren<SpriteRenderer>();

		TextMesh tm = powerEffect.GetComponentInChildren<TextMesh>();

		lastSecondTime=Time.time;
		lastFrameTime=lastSecondTime;

	
		// Each pass waits 0.1 seconds, so both the one-second and the 0.1-second checks are tested
		// about ten times a second.
		while(true)
		{
			if((Time.time-lastSecondTime)>=1)
			{
				secondsLeft--;
				if(secondsLeft==0)
				{
					break;
				}
				lastSecondTime=Time.time;
				tm.text=string.Format("速度增加20%,攻击力增加20%,剩余{0}s",secondsLeft.ToString());
			}
			if(Time.time-lastFrameTime>=0.1f)
			{
				frameIndex++;
				// Frames cycle through "Effects/02" to "Effects/09", then wrap to "Effects/01";
				// the count reaches 10 after 09, is reset to 1, and the cycle starts again.
				if(frameIndex==10)
				{
					frameIndex=1;
				}
				lastFrameTime=Time.time;
				sr.sprite=Resources.Load<Sprite>("Effects/0"+frameIndex.ToString());
			}
			yield return new WaitForSeconds(0.1f);

		}
		// Resets both rates to 1 and destroys the effect; this runs only if the coroutine
		// finishes, so a boost that gives way to a new one leaves the rates to it.
		OnPowerUpCompleteTween();
	}

	void ShowHpUpEffect()
	{
		hpEffect=Instantiate(Resources.Load<GameObject>("Effects/HpEffect"),Vector3.zero,Quaternion.identity) as GameObject;
		hpEffect.transform.parent=effectParent.transform;
		hpEffect.transform.localPosition=Vector3.zero;
		hpEffect.transform.localScale=Vector3.one;

		// The move tween calls OnHpUpCompleteTween on this object when it ends, and that call
		// destroys the effect; the fade runs alongside the move.
		Singleton<GameManager>.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, hpEffect,0f, 0.7f,0f,2f, 
		                                                                 iTween.EaseType.linear, true,"OnHpUpCompleteTween", 
		                                                                 gameObject);

		Singleton<GameManager>.Instance.GetTweenAnimationManager().MakeTween(FadeTween.FadeTo, 
		                                                                 hpEffect, 0f, 2f,iTween.EaseType.linear, 
		                                                                 "OnCompleteTween", null);
	}

	void ShowAddTimeEffect()
	{
		timeEffect=Instantiate(Resources.Load<GameObject>("Effects/TimeEffect"),Vector3.zero,Quaternion.identity) as GameObject;
		timeEffect.transform.parent=effectParent.transform;
		timeEffect.transform.localPosition=Vector3.zero;
		timeEffect.transform.localScale=Vector3.one;
		
		// Works like the repair effect: OnAddTimeCompleteTween destroys timeEffect when the move
		// tween ends.
		Singleton<GameManager>.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, timeEffect,0f, 0.7f, 0f, 
		                                                                 2f, iTween.EaseType.linear, true,
		                                                                 "OnAddTimeCompleteTween", gameObject);

		Singleton<GameManager>.Instance.GetTweenAnimationManager().MakeTween(FadeTween.FadeTo, 
		                                                                 timeEffect, 0f, 2f,iTween.EaseType.linear, 
		                                                                 "OnCompleteTween", null);
	}

	void OnPowerUpCompleteTween()
	{
		ItemManager.damageRate=1f;
		ItemManager.speedRate=1f;
		if(powerEffect!=null)
		{
			Destroy(powerEffect);
		}
	}

	void OnHpUpCompleteTween()
	{
		if(hpEffect!=null)
		{
			Destroy(hpEffect);
		}
	}

	void OnAddTimeCompleteTween()
	{
		if(timeEffect!=null)
		{
			Destroy(timeEffect);
		}
	}
	
	/// <summary>
	/// A false up flag means damage. Each hit resets the countdown to 0.5 seconds, so hits at 0 and
	/// 0.3 seconds keep the indicator on until about 0.8 seconds.
	/// </summary>
	void UpdateLife(float currentLife,bool up)
	{
		if(!up)
		{
			timeTodestroy=0.5f;
			if(!damageIsActive)
			{
				inGameInterfaceController.damageIndicator.SetActive(true);
				damageIsActive=true;
				StartCoroutine(RemoveDamageIndicator());
			}
		}
		// Life at zero or below is shown as "0" with an empty bar, so neither the text nor the
		// bar's scale goes negative.
		if(currentLife>0)
		{
			lifeText.text=Mathf.Round(currentLife).ToString();
			healthBar.transform.localScale=new Vector3(currentLife/100f,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
		}
		else
		{
			lifeText.text="0";
			healthBar.transform.localScale=new Vector3(0,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
		}
	}
	
	/// <summary>
	/// Counts timeTodestroy down by frame time; hits during the wait raise it again, so the
	/// indicator hides only after half a second with no damage.
	/// </summary>
	IEnumerator RemoveDamageIndicator()
	{
		while(timeTodestroy>0)
		{
			timeTodestroy-=Time.deltaTime;
			yield return null;
		}
		damageIsActive=false;
		inGameInterfaceController.damageIndicator.SetActive(false);
	}
}
