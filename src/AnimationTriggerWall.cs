using UnityEngine;

// SKELETON
public class AnimationTriggerWall : MonoBehaviour
{
	public void DestroyWall() { }
}
