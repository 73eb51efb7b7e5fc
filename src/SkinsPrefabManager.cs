using UnityEngine;

// SKELETON
public class SkinsPrefabManager : MonoBehaviour
{
	public void InitializeSkinsPrefab(int currentSkin, int[] prices) { }
	public void ChangeCurrentSkin(int skin) { }
	public void ChankeSkinButtonStates(bool enabled) { }
}
