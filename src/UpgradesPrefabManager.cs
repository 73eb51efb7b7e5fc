using UnityEngine;

// SKELETON
public class UpgradesPrefabManager : MonoBehaviour
{
	public void InitializePrefab(int car) { }
	public void ActivateSelect1() { }
	public void ActivateSelect2() { }
	public void DeactivateSelect() { }
	public void DisableColliders() { }
}
