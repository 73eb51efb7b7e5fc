using UnityEngine;

// SKELETON
public class ColectablesAnimation : MonoBehaviour
{
	public void ColectableAnimation(Vector3 hudPosition) { }
}
