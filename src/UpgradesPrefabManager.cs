using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The upgrade buttons of the upgrades screen. A button is named "UpgradeButton_C" for colour C and
/// sits two levels under its upgrade row "..._U" (as Upgrades2View reads them); its children Owned,
/// Locked and PriceText show its state. Select1 and Select2 highlight the row being bought.
/// </summary>
public class UpgradesPrefabManager : MonoBehaviour
{
	void Start()
	{
		InitializePrefab(MenuCarTransformManager.currentTransform);
	}

	/// <summary>
	/// From the car's prices (0 owned, -1 free): a colour needs the colour before it, the first
	/// colour of an upgrade needs the first colour of the upgrade before it. Only buttons that can
	/// be bought keep their collider.
	/// </summary>
	public void InitializePrefab(int car)
	{
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		IMultilanguage textManager = Singleton<GameManager>.Instance.GetTextmanager();
		foreach (GameObject button in Buttons())
		{
			int upgrade, colour;
			int.TryParse(button.transform.parent.parent.name.Split('_')[1], out upgrade);
			int.TryParse(button.name.Split('_')[1], out colour);
			int price = gameStatus.getUpgradePrice(car, upgrade, colour);
			bool owned = price == 0;
			bool locked = false;
			if (colour > 0) locked = gameStatus.getUpgradePrice(car, upgrade, colour - 1) != 0;
			else if (upgrade > 0) locked = gameStatus.getUpgradePrice(car, upgrade - 1, 0) != 0;
			locked = locked && !owned;

			SetChildActive(button, "Owned", owned);
			SetChildActive(button, "Locked", locked);
			Transform priceText = button.transform.Find("PriceText");
			if (priceText != null)
			{
				TextMesh mesh = priceText.GetComponent<TextMesh>();
				if (owned) mesh.text = string.Empty;
				else if (locked) mesh.text = textManager.GetText(TextIds.locked_id.ToString());
				else if (price == -1) mesh.text = textManager.GetText(TextIds.free_id.ToString());
				else mesh.text = price.ToString();
			}
			button.collider.enabled = !owned && !locked;
		}
	}

	public void ActivateSelect1()
	{
		SetChildActive(gameObject, "Select1", true);
		SetChildActive(gameObject, "Select2", false);
	}

	public void ActivateSelect2()
	{
		SetChildActive(gameObject, "Select1", false);
		SetChildActive(gameObject, "Select2", true);
	}

	public void DeactivateSelect()
	{
		SetChildActive(gameObject, "Select1", false);
		SetChildActive(gameObject, "Select2", false);
	}

	/// <summary>
	/// No upgrade button takes a touch until InitializePrefab runs again.
	/// </summary>
	public void DisableColliders()
	{
		foreach (GameObject button in Buttons())
			button.collider.enabled = false;
	}

	List<GameObject> Buttons()
	{
		List<GameObject> buttons = new List<GameObject>();
		foreach (Transform part in GetComponentsInChildren<Transform>(true))
			if (part.name.Contains("UpgradeButton")) buttons.Add(part.gameObject);
		return buttons;
	}

	/// <summary>
	/// Shows or hides the part with this name anywhere under root, if there is one.
	/// </summary>
	internal static void SetChildActive(GameObject root, string name, bool active)
	{
		foreach (Transform part in root.GetComponentsInChildren<Transform>(true))
			if (part.name == name) part.gameObject.SetActive(active);
	}
}
