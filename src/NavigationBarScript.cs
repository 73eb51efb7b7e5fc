/*
 * Keeps the menu navigation bar texts current. Start finds the XP, coins and truck-name texts by
 * object name and fills them. UpdateInterface re-reads the totals from the game status.
 * ChangeInterfaceName waits for a PathText object before writing the screen title into it. The
 * truck-name text is shared: it can hold the truck's localized name, a path from UpdatePath, or
 * level-select text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationBarScript : MonoBehaviour {

    TextMesh experienceText;
    TextMesh coinsText;
    TextMesh truckNameText;
    TextMesh pathText;

	// Use this for initialization
	void Start () {
        // These lookups run once in Start, so the named objects must exist and be active then.
        // pathText is found later by the coroutine instead.
        experienceText = GameObject.Find("ExperienceText").GetComponent<TextMesh>();
        coinsText = GameObject.Find("CoinsText").GetComponent<TextMesh>();
        truckNameText = GameObject.Find("TruckNameText").GetComponent<TextMesh>();
        UpdateInterface();
	}

    /// <summary>
    /// Passing false keeps whatever UpdatePath or the level-select branch last wrote to
    /// truckNameText. Only the XP and coin totals are refreshed.
    /// </summary>
    public void UpdateInterface(bool changeTruckName = true)
    {
        if (changeTruckName)
        {
            // The text id is the CarTransforms enum name for
            // MenuCarTransformManager.currentTransform with _id appended.
            truckNameText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText((CarTransforms)MenuCarTransformManager.currentTransform + "_id");
        }

        experienceText.text = Singleton<GameManager>.Instance.GetGameStatus().GetTotalXP().ToString();
        coinsText.text = Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins().ToString();
    }

    public void ChangeInterfaceName(TextIds interfaceName, bool isLevelSelect = false)
    {
        StartCoroutine(ChangeInterfaceNameCorutine(interfaceName, isLevelSelect));
    }

    public void UpdatePath(string path)
    {
        truckNameText.text = path;
    }

    IEnumerator ChangeInterfaceNameCorutine(TextIds interfaceName, bool isLevelSelect) 
    {
        // pathText is cached after the first successful lookup. Until an object named PathText
        // exists, the loop yields one frame at a time; if the object never appears, the coroutine
        // keeps waiting.
        if (pathText == null)
        {
            while (GameObject.Find("PathText") == null)
            {
                yield return null;
            }
            pathText = GameObject.Find("PathText").GetComponent<TextMesh>();    
        }

        Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchCollider(interfaceName.ToString(), pathText);

        // On level select, quick_id puts the purchase_removes_ads text in the truck-name field and
        // any other id clears it. Elsewhere, the full UpdateInterface restores the truck name.
        if (isLevelSelect)
        {
			if (interfaceName == TextIds.quick_id){
				Singleton<GameManager>.Instance.GetTextmanager().GetTextToMatchCollider("purchase_removes_ads", truckNameText);
			}else{
	            truckNameText.text = string.Empty;	
			}
        }
        else
        {
            UpdateInterface();
        }
    }
}
