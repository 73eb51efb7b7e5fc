using UnityEngine;

/// <summary>
/// Shows upgrades and skins on the menu truck. Under the form's Body_Transformation0N the parts
/// named UpgradeU are shown only for the upgrade shown, ColourC only for its colour; SkinS parts
/// anywhere on the truck only for the skin (one skin is worn by every form).
/// </summary>
public class TruckUpgradesCheck : MonoBehaviour
{
	/// <summary>
	/// The upgrade shown on each form; the menu wheels follow it.
	/// </summary>
	internal int[] shownUpgrades = new int[4];

	void Start()
	{
		// The truck first shows what the save holds for every form.
		GameStatus gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		for (int car = 0; car < shownUpgrades.Length; car++)
		{
			CarUpgrade carUpgrade = gameStatus.GetCarUpgrade(car);
			SetCarUpgrades(true, car, carUpgrade.currentUpgrade, carUpgrade.currentColor, carUpgrade.currentSkin);
		}
	}

	/// <summary>
	/// updateWheels also swaps the wheels; the upgrade screen passes false and swaps them itself
	/// once the truck's animation asks for it. A skin of -1 keeps the skin worn.
	/// </summary>
	public void SetCarUpgrades(bool updateWheels, int car, int upgrade, int colour, int skin)
	{
		shownUpgrades[car] = upgrade;
		Transform body = FindPart(transform, "Body_Transformation0" + car);
		if (body == null) body = transform;
		foreach (Transform part in body.GetComponentsInChildren<Transform>(true))
		{
			ShowIfNumber(part, "Upgrade", upgrade);
			ShowIfNumber(part, "Colour", colour);
		}
		if (skin >= 0)
		{
			foreach (Transform part in GetComponentsInChildren<Transform>(true))
				ShowIfNumber(part, "Skin", skin);
		}
		if (updateWheels) WheelComponentMenu.TriggerUpdateWheelEvent();
	}

	static Transform FindPart(Transform root, string name)
	{
		foreach (Transform part in root.GetComponentsInChildren<Transform>(true))
			if (part.name == name) return part;
		return null;
	}

	/// <summary>
	/// A part named prefix and a number is shown only when the number is the one given.
	/// </summary>
	internal static void ShowIfNumber(Transform part, string prefix, int number)
	{
		int n;
		if (part.name.StartsWith(prefix) && int.TryParse(part.name.Substring(prefix.Length), out n))
			part.gameObject.SetActive(n == number);
	}
}
