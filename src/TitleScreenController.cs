/*
 * Starts the title screen: it adds its view, checks the replay bonus, starts the menu car's
 * automatic transformation and loops the title music. When the bonus time difference holds no
 * colon, the difference is read as the award amount and shown in a reward popup.
 */
using System;
using UnityEngine;

public class TitleScreenController : GenericMenuInterfaceController
{
	int[] bonusForReplay = new int[] { 100, 200, 300, 400, 500, 600, 700, 1000 };

	private int todayBonus;
	private int tomorrowBonus;
	private bool isLogedIn;
	private GameObject reward;



	public override void Start( )
	{
		gameObject.AddComponent<TitleScreenView>();
		
		base.Start();
		if (!isLogedIn)
		{	
			isLogedIn = true;
		}
		CheckForReplayBonus ();

		Singleton<MenuController>.Instance.menuCarTransformManager.StartAutotransform();
		Singleton<GameManager>.Instance.GetSoundManager( ).AddLoopSound( SoundNames.TS_Music, true, true );
	}

	public void CheckForReplayBonus(){
		
		int currentAwardToday = 0;

		string diff = ReplayBonusManager.GetTimeDifference();

		if (diff.Contains(":")){
			Debug.Log("wait: " + diff);
		}else{
			// If the string is not a number, TryParse leaves the award at 0 and the popup still
			// opens.
			int.TryParse(diff, out currentAwardToday);
			loader.LoadPopup(PopupNames.Reward_PopUp.ToString(), gameObject);
			reward = GameObject.Find(PopupNames.Reward_PopUp.ToString());
			reward.GetComponent<RewardPopUp>().SetRewards(currentAwardToday);
		}
	}


	public override void OnDestroy ()
	{
		base.OnDestroy ();
	}
}
