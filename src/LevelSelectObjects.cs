using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level select's pack and world panels on the round platform, for SelectLevelController.
/// </summary>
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

	/// <summary>
	/// Pack N shows its name, "Phase N" and its story: what fits storyText's collider there, the
	/// rest on storyText2. World N shows "World N".
	/// </summary>
	public void SetNames()
	{
		IMultilanguage textManager = Singleton<GameManager>.Instance.GetTextmanager();
		for (int i = 0; i < levelSelectPacks.Length; i++)
		{
			LevelSelectPack pack = levelSelectPacks[i];
			textManager.GetTextWithoutFormating("pack" + (i + 1) + "Name_id", pack.packText.GetComponent<TextMesh>());
			pack.phaseNameText.GetComponent<TextMesh>().text = textManager.GetText(TextIds.phase_id.ToString()) + " " + (i + 1);
			List<string> story = textManager.GetTextToMatchColliderTypeWriter("pack" + (i + 1) + "Story_id", pack.storyText.GetComponent<TextMesh>());
			pack.storyText.GetComponent<TextMesh>().text = story[0];
			story.RemoveAt(0);
			pack.storyText2.GetComponent<TextMesh>().text = string.Join("\n", story.ToArray());
		}
		for (int i = 0; i < levelSelectWorld.Length; i++)
			levelSelectWorld[i].titleText.GetComponent<TextMesh>().text = textManager.GetText(TextIds.world_id.ToString()) + " " + (i + 1);
	}
}
