using UnityEngine;

/// <summary>
/// Shared static tuning values.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public static float damageRate = 1.0f;
	public static float speedRate =1.0f;
	public static int repairHp =50;
	public static float addTime = 30.0f;
}
