using UnityEngine;

/// <summary>
/// A wheel of the menu truck: of its children named WheelU it shows the one for the upgrade the
/// truck shows on the wheel's form (the Body_Transformation0N above it, else the current form).
/// </summary>
public class WheelComponentMenu : MonoBehaviour
{
	static event System.Action onUpdateWheel;

	public static void TriggerUpdateWheelEvent()
	{
		if (onUpdateWheel != null) onUpdateWheel();
	}

	void OnEnable()
	{
		onUpdateWheel += UpdateWheel;
		UpdateWheel();
	}

	void OnDisable()
	{
		onUpdateWheel -= UpdateWheel;
	}

	void UpdateWheel()
	{
		TruckUpgradesCheck truck = GetComponentInParent<TruckUpgradesCheck>();
		if (truck == null) return;
		int car = MenuCarTransformManager.currentTransform;
		for (Transform t = transform; t != null; t = t.parent)
		{
			if (t.name.StartsWith("Body_Transformation0"))
			{
				int.TryParse(t.name.Substring("Body_Transformation0".Length), out car);
				break;
			}
		}
		foreach (Transform wheel in transform)
			TruckUpgradesCheck.ShowIfNumber(wheel, "Wheel", truck.shownUpgrades[car]);
	}
}
