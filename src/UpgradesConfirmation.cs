using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradesConfirmation : MonoBehaviour {

    /// <summary>
    /// Set when Initialize starts, and cleared only when this object is destroyed.
    /// </summary>
    public static UpgradesConfirmation instance;

    TextMesh priceNumberText;
    TextMesh buyButtonText;
    TextMesh upgradeTitleText;

    GameObject buyButton_BG;

    IMultilanguage textmanager;

    GameObject cancelButton;

    GameObject arrow;

    /// <summary>
    /// Instantiates the confirmation prefab.
    /// </summary>
    /// <param name="price">Price.</param>
    /// <param name="name">Name.</param>
    /// <param name="showShop">If set to <c>true</c> show shop.</param>
    /// <param name="currentSkin">Current skin.</param>
    public void InstantiateConfirmationPrefab(string price, string name, bool showShop, int currentSkin)
    {
        StartCoroutine(Initialize(price, name, showShop, currentSkin));
    }

    /// <summary>
    /// The cancel collider stays off for 1.5 seconds after the popup appears, so a tap cannot
    /// cancel it at once.
    /// </summary>
    IEnumerator DelayButton()
    {
        cancelButton.collider.enabled = false;

        yield return new WaitForSeconds(1.5f);

        cancelButton.collider.enabled = true;
    }

    /// <summary>
    /// Initialize whith the specified current skin, showShop, name and price.
    /// </summary>
    /// <param name="currentSkin">Current skin.</param>
    /// <param name="showShop">If set to <c>true</c> show shop.</param>
    /// <param name="name">Name.</param>
    /// <param name="price">Price.</param>
    IEnumerator Initialize(string price, string name, bool showShop, int currentSkin) 
    {
        instance = this;
        GameObject priceNumberObject = GameObject.Find("PriceNumberText");

        //Look for the purhcase number field 
        while(priceNumberObject == null)
        {
            priceNumberObject = GameObject.Find("PriceNumberText");
            yield return null;
        }
        cancelButton = GameObject.Find("CancelButton_BG");

        StartCoroutine(DelayButton());

        upgradeTitleText = GameObject.Find("UpgradeTitleText").GetComponent<TextMesh>();
        // The text manager may not be ready on the first frames, so this waits for it.
        while(textmanager == null)
        {
            textmanager = Singleton<GameManager>.Instance.GetTextmanager();
            yield return null;
        }

        buyButtonText = GameObject.Find("BuyButtonText").GetComponent<TextMesh>();
        buyButton_BG = GameObject.Find("BuyButton_BG");
        //Buy Button not found
        if(buyButton_BG == null)
        {
            //Look for the rech button
            buyButton_BG = GameObject.Find("Rech_Button_Upgrades2");
        }

        //This is called in the shop
        if (showShop)
        {
            if (currentSkin <= 2)
            {
                // The object's name decides which click action it triggers, so renaming it
                // switches between recharge and buy.
                buyButton_BG.name = AllButtons.Rech_Button_Upgrades2.ToString();
                textmanager.GetTextToMatchCollider(TextIds.rech_id.ToString(), buyButtonText);
            }
            else
            {
                buyButton_BG.name = "BuyButton_BG";
                textmanager.GetTextToMatchCollider(TextIds.buy_id.ToString(), buyButtonText);
            }
        }
        else
        {
            buyButton_BG.name = "BuyButton_BG";
            textmanager.GetTextToMatchCollider(TextIds.buy_id.ToString(), buyButtonText);
        }

        priceNumberText = priceNumberObject.GetComponent<TextMesh>();

        // Only the free case creates the arrow, and DestroyArrow removes it.
        if (price == "-1")
        {
            //Instantiate an arrow pointing to the "free" text
            arrow = Instantiate(Resources.Load("Arrow/ArrowHolder_Menus")) as GameObject;
            arrow.transform.position = GameObject.Find("PlaceArrowHere").transform.position;

            priceNumberText.text = Singleton<GameManager>.Instance.GetTextmanager().GetText(TextIds.free_id.ToString());
        }
        else if (currentSkin > 2)
        {
            //At this moment we only have one skin bought with cash
            priceNumberText.text = "3.00元";
        }
        else
        {
            //Buying with coins.
            priceNumberText.text = price;
        }

        upgradeTitleText.text = name;
        Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.U2_PopUp_UpgradesSkinsDetails, false);
    }

	public void DestroyArrow()
	{
		// arrow exists only if the price was "-1", so it may be null.
		if (arrow)
		{
			Destroy(arrow);
		}
	}

	void OnDestroy()
	{
		instance = null;
	}
}
