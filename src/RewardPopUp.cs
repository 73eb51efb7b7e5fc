/*
 * Daily reward popup that destroys its own game object ten seconds after Start. SetRewards takes a
 * day index, fills the yesterday, today and tomorrow labels from the bonus table, and credits
 * today's amount to the saved coin total.
 */
using UnityEngine;
using System.Collections;

/**
 * 
 * 
 * ENUMERATIONS
 * 
 * 
 * 
 */

/**
 * 
 * 
 * CLASS
 * 
 * 
 * 
 */

public class RewardPopUp : MonoBehaviour {

    public TextMesh yesterday;
    public TextMesh today;
    public TextMesh tomorrow;

    /// <summary>
    /// Coin bonus per day index. Any day past the last entry keeps paying that last entry, 300.
    /// </summary>
    private int[] bonusForReplay = { 50, 100, 150, 200, 250, 300 };

	// Use this for initialization

    public void Start()
    {
        StartCoroutine("AnimationPupUp");
    }

    IEnumerator AnimationPupUp()
    {
        yield return new WaitForSeconds(10.0f);
        Destroy(this.gameObject);
    }

    public void SetRewards(int day)
    {
        int total = 0;
        // Yesterday reads one entry back, clamped to the table: day 3 shows 150, and day 9 shows
        // 300.
        if (day == 0) { yesterday.text = "NOT PLAYED"; }
        else { yesterday.text = bonusForReplay[Mathf.Min(day - 1, bonusForReplay.Length - 1)] + " COINS"; }

        // Past the table, today and tomorrow both show 300 and 300 is credited. Otherwise day 2
        // gives today 150 and tomorrow 200, while day 5 gives today 300 and repeats 300 for
        // tomorrow.
        if (day >= bonusForReplay.Length)
        {
            total = bonusForReplay[bonusForReplay.Length-1];
            today.text = bonusForReplay[bonusForReplay.Length - 1] + " COINS";
            tomorrow.text = bonusForReplay[bonusForReplay.Length - 1] + " COINS";
        }
        else
        {
            total = bonusForReplay[day];
            today.text = bonusForReplay[day] + " COINS";

            if ((day + 1) >= bonusForReplay.Length)
            {
                tomorrow.text = bonusForReplay[day] + " COINS";
            }
            else
            {
                tomorrow.text = bonusForReplay[day+1] + " COINS";
            }
        }

        
        GameManager.Instance.GetGameStatus().AddTotalCoins(total);
        GameManager.Instance.GetGameStatus().SaveGameStatus();
    }
	
}
/*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^** END OF CLASS *^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*^*/
