using UnityEngine;

// SKELETON
public class ReplayBonusManager
{
	public static string GetTimeDifference() { return ""; }
}
