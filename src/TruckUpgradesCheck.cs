using UnityEngine;

// SKELETON
public class TruckUpgradesCheck : MonoBehaviour
{
	public void SetCarUpgrades(bool b, int car, int upgrade, int colour, int skin) { }
}
