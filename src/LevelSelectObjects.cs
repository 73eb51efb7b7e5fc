using UnityEngine;

// SKELETON
public class LevelSelectObjects : MonoBehaviour
{
	[System.Serializable]
	public class LevelSelectPack
	{
		public GameObject text, packText, phaseNameText, storyText, storyText2, unLockButton;
		public Collider collider;
	}
	[System.Serializable]
	public class LevelSelectWorld
	{
		public GameObject titleText, bg;
		public GameObject[] levels, texts, locked, done, selected;
	}
	public LevelSelectPack[] levelSelectPacks;
	public LevelSelectWorld[] levelSelectWorld;
	public void SetNames() { }
}
