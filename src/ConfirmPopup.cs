/*
 * Shows a purchase confirmation whose title, prompt, pay code, cancel target and reward all depend
 * on the static ShopController.PurchaseType, which is read in Start, on each click and again in
 * OnPurchased. Confirming passes a pay code to a Pay method on the current Android activity and
 * leaves the popup open. OnPurchased handles the completion: it closes the popup, credits coins or
 * item counts to the saved game status, refreshes the screen the offer came from, and saves.
 * PurchaseType must therefore keep the same value from Start until the purchase completes or is
 * cancelled.
 */
using UnityEngine;

public class ConfirmPopup : GenericPopup {

	public TextMesh ContentText1;
	/// <summary>
	/// Only PurchaseType 8 puts text in this second line; every other listed case clears it.
	/// </summary>
	public TextMesh ContentText2;
	public TextMesh TitleText;

	public override void Start(){
		// Base setup runs before the texts are written.
		base.Start();
		
		// Values 1 to 18 choose the texts, and any other value leaves the scene's own texts in
		// place. Types 11 to 17 show the same offers as 1 to 7 (2 and 12 both offer 1000 coins for
		// 8). They differ only in where cancel and completion lead.
		switch(ShopController.PurchaseType){
			
		case 1:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费2元购买200金币?";
			ContentText2.text = string.Empty;
			break;
			
		case 2:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费8元购买1000金币?";
			ContentText2.text = string.Empty;
			break;
			
		case 3:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费12元购买2000金币?";
			ContentText2.text = string.Empty;
			break;
			
		case 4:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费20元购买5000金币?";
			ContentText2.text = string.Empty;
			break;
			
		case 5:
			TitleText.text = "购买道具";
			ContentText1.text = "是否花费2元购买5个能量道具?";
			ContentText2.text = string.Empty;
			break;
			
		case 6:
			TitleText.text = "购买道具";
			ContentText1.text = "是否花费2元购买5个回血道具?";
			ContentText2.text = string.Empty;
			break;
		
		case 7:
			TitleText.text = "购买道具";
			ContentText1.text = "是否花费3元购买5个时间道具?";
			ContentText2.text = string.Empty;
			break;
		
		case 8:
			// The gift description is too long for one line, so it is split across both content
			// texts.
			TitleText.text = "购买新手大礼包";
			ContentText1.text = "是否花费1元购买新手大礼包(能量道具*2、";
			ContentText2.text = "回血道具*2、时间道具*2、200金币)?";
			break;
			
		// Types 9 and 10 show the same not-enough-coins offer. Cancel and completion send 9 back
		// to the Shop object and 10 back to LevelSelect.
		case 9:
			TitleText.text = "购买金币";
			ContentText1.text = "金币不足，是否花费8元购买1000金币?";
			ContentText2.text = string.Empty;
			break;
			
		case 10:
			TitleText.text = "购买金币";
			ContentText1.text = "金币不足，是否花费8元购买1000金币?";
			ContentText2.text = string.Empty;
			break;
		
		case 11:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费2元购买200金币?";
			ContentText2.text = string.Empty;
			break;
		
		case 12:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费8元购买1000金币?";
			ContentText2.text = string.Empty;
			break;
		
		case 13:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费12元购买2000金币?";
			ContentText2.text = string.Empty;
			break;
		
		case 14:
			TitleText.text = "购买金币";
			ContentText1.text = "是否花费20元购买5000金币?";
			ContentText2.text = string.Empty;
			break;
			
		case 15:
			TitleText.text = "购买道具";
			ContentText1.text = "是否花费2元购买5个能量道具?";
			ContentText2.text = string.Empty;
			break;
			
		case 16:
			TitleText.text = "购买道具";
			ContentText1.text = "是否花费2元购买5个回血道具?";
			ContentText2.text = string.Empty;
			break;
		
		case 17:
			TitleText.text = "购买道具";
			ContentText1.text = "是否花费3元购买5个时间道具?";
			ContentText2.text = string.Empty;
			break;
			
		case 18:
			// Type 18 unlocks the current skin, and its completion goes to
			// Upgrades2Controller.BuyUpgrade.
			TitleText.text = "解锁皮肤";
			ContentText1.text = "是否花费3元解锁当前皮肤?";
			ContentText2.text = string.Empty;
			break;
			
		}
		
	}
	
	public override void PerformClickActions(GameObject button){
		
		base.PerformClickActions(button);
		
		// A PurchaseType outside 1 to 18 gets no pay code from the switch below.
		string payCode = string.Empty;
		if(button.name == AllButtons.Confirm_EnterButton.ToString()){
			
			// Pay codes follow the offer, not the type number. Types 11 to 17 reuse the codes of 1
			// to 7, 9 and 10 both use TOOL2 (the 1000-coin offer), 8 uses TOOL12 and 18 uses
			// TOOL9.
			switch(ShopController.PurchaseType){
			
			case 1:
				payCode = "TOOL1";
				break;
			case 2:
				payCode = "TOOL2";
				break;
			case 3:
				payCode = "TOOL3";
				break;
			case 4:
				payCode = "TOOL4";
				break;
			case 5:
				payCode = "TOOL5";
				break;
			case 6:
				payCode = "TOOL6";
				break;
			case 7:
				payCode = "TOOL7";
				break;
			case 8:
				payCode = "TOOL12";
				break;
			case 9:
				payCode = "TOOL2";
				break;
			case 10:
				payCode = "TOOL2";
				break;
			case 11:
				payCode = "TOOL1";
				break;
			case 12:
				payCode = "TOOL2";
				break;
			case 13:
				payCode = "TOOL3";
				break;
			case 14:
				payCode = "TOOL4";
				break;
			case 15:
				payCode = "TOOL5";
				break;
			case 16:
				payCode = "TOOL6";
				break;
			case 17:
				payCode = "TOOL7";
				break;
			case 18:
				payCode = "TOOL9";
				break;
			}
			
			// Gets the current activity from UnityPlayer and calls its Pay method with the code.
			// The using blocks dispose both Java proxies once the call returns.
			using(AndroidJavaClass plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject dialog = plugin.GetStatic<AndroidJavaObject>("currentActivity"))
				{
				    dialog.Call("Pay", payCode);
				}
			}
			
		}
		else if (button.name == AllButtons.Confirm_CancelButton.ToString())
		{
			// Cancel closes the popup first and then hands control back to the screen that raised
			// the offer.
			ClosePopup();
			
			// Types 1 to 7 and 9 return to the Shop object, 8 to Upgrades1, 10 to LevelSelect and
			// 18 to Upgrades2. Types 11 to 14 reopen the shop popup, and 15 to 17 resume the
			// level. GameObject.Find only sees active objects, so each named object must be active
			// at this point.
			switch(ShopController.PurchaseType){
				
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
					
					GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();	
				break;
				
				case 8:
					
					GameObject.Find("Upgrades1").GetComponent<Upgrades1Controller>().ReturnView();	
				break;
				
				case 9:
					
					GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();	
				break;
				
				case 10:
					
					GameObject.Find("LevelSelect").GetComponent<SelectLevelController>().ReturnView();	
				break;
				
				case 11:
				case 12:
				case 13:
				case 14:
					
					loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null );				
				break;
				
				case 15:
				case 16:
				case 17:
					
					Singleton<LevelController>.Instance.ResumeGame();
				break;
				
				case 18:
					
					GameObject.Find("Upgrades2").GetComponent<Upgrades2Controller>().ReturnView();	
				break;
				
			}
			
		}
		
	}
	


	/// <summary>
	/// The paycode argument is not read. The reward is chosen only by ShopController.PurchaseType.
	/// </summary>
	public void OnPurchased(string paycode)
	{
		ClosePopup();
		
		switch(ShopController.PurchaseType){
			case 1:
			
				// For menu purchases (1 to 10) the reward goes into savedProperties, the origin
				// screen runs ReturnView, and UpdateInterface(false) refreshes the coin and XP
				// totals but leaves the truck-name text as it is.
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 200;		
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 2:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 1000;		
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 3:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 2000;		
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 4:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 5000;		
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 5:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount += 5;
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 6:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount += 5;
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 7:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount += 5;
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 8:
			
				// The starter gift adds 2 of each of the three items plus 200 coins, and sets
				// buyGift.
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount += 2;
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount += 2;
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount += 2;
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 200;	
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.buyGift = true;
				GameObject.Find("Upgrades1").GetComponent<Upgrades1Controller>().ReturnView();	
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 9:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 1000;
				GameObject.Find("Shop").GetComponent<ShopController>().ReturnView();	
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 10:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 1000;
				GameObject.Find("LevelSelect").GetComponent<SelectLevelController>().ReturnView();	
				Singleton<MenuController>.Instance.navigationBar.GetComponent<NavigationBarScript>().UpdateInterface(false);
			break;
			
			case 11:
			
				// For in-game coin purchases (11 to 14) the shop popup is reopened, and the new
				// GetTotalCoins value is copied into InGameInterfaceView.totalCoins so the level
				// interface shows it.
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 200;	
				
				loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null );
				
				InGameInterfaceView.totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
			break;
			
			case 12:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 1000;	
				
				loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null );
				
				InGameInterfaceView.totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
			break;
			
			case 13:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 2000;	
				
				loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null );
				
				InGameInterfaceView.totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
			break;
			
			case 14:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.coinsGlobal += 5000;	
				
				loader.LoadPopup(PopupNames.Shop_Popup.ToString(), null );
				
				InGameInterfaceView.totalCoins = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
			break;
			
			case 15:
			
				// For in-game item purchases (15 to 17) the level resumes, then UpdateItemCount
				// refreshes the displayed item counts.
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propPowerCount += 5;
				Singleton<LevelController>.Instance.ResumeGame();	
				Singleton<LevelController>.Instance.GetInGameInterface().GetComponent<InGameInterfaceView>().UpdateItemCount();
			break;
			
			case 16:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propMaintainCount += 5;
				Singleton<LevelController>.Instance.ResumeGame();	
				Singleton<LevelController>.Instance.GetInGameInterface().GetComponent<InGameInterfaceView>().UpdateItemCount();
			break;
			
			case 17:
			
				Singleton<GameManager>.Instance.GetGameStatus().savedProperties.propTimeCount += 5;
				Singleton<LevelController>.Instance.ResumeGame();	
				Singleton<LevelController>.Instance.GetInGameInterface().GetComponent<InGameInterfaceView>().UpdateItemCount();
			break;
			
			case 18:
			
				// No savedProperties value changes here; the unlock is left to
				// Upgrades2Controller.BuyUpgrade.
				GameObject.Find("Upgrades2").GetComponent<Upgrades2Controller>().BuyUpgrade();
			break;
			
		}
		
		// The save runs after the switch for every PurchaseType, including values that match no
		// case.
		Singleton<GameManager>.Instance.GetGameStatus().SaveGameStatus();
		
	}

}
