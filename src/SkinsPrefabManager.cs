using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skin buttons of the skins panel, named "SkinButton_S" (as Upgrades2View reads them); their
/// children Owned and PriceText show whether the skin is owned or its price, Selected marks the skin
/// on the truck.
/// </summary>
public class SkinsPrefabManager : MonoBehaviour
{
	void Start()
	{
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		InitializeSkinsPrefab(gameStatus.GetCurrentSkin(), gameStatus.GetAvailableSkins());
	}

	/// <summary>
	/// prices holds each skin's price, 0 when owned.
	/// </summary>
	public void InitializeSkinsPrefab(int currentSkin, int[] prices)
	{
		foreach (GameObject button in Buttons())
		{
			int skin = Skin(button);
			UpgradesPrefabManager.SetChildActive(button, "Owned", prices[skin] == 0);
			Transform priceText = button.transform.Find("PriceText");
			if (priceText != null)
				priceText.GetComponent<TextMesh>().text = prices[skin] == 0 ? string.Empty : prices[skin].ToString();
		}
		ChangeCurrentSkin(currentSkin);
	}

	public void ChangeCurrentSkin(int skin)
	{
		foreach (GameObject button in Buttons())
			UpgradesPrefabManager.SetChildActive(button, "Selected", Skin(button) == skin);
	}

	/// <summary>
	/// Lets the skin buttons take touches, or not.
	/// </summary>
	public void ChankeSkinButtonStates(bool enabled)
	{
		foreach (GameObject button in Buttons())
			button.collider.enabled = enabled;
	}

	List<GameObject> Buttons()
	{
		List<GameObject> buttons = new List<GameObject>();
		foreach (Transform part in GetComponentsInChildren<Transform>(true))
			if (part.name.Contains("SkinButton")) buttons.Add(part.gameObject);
		return buttons;
	}

	static int Skin(GameObject button)
	{
		int skin;
		int.TryParse(button.name.Split('_')[1], out skin);
		return skin;
	}
}
