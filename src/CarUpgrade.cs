/*
 * Carries the upgrade row, color index and skin that GameStatus.GetCarUpgrade picks.
 */
using UnityEngine;
public class CarUpgrade
{
	public int currentUpgrade;
	public int currentColor;
	public int currentSkin;

	public CarUpgrade()
	{
	}
}
