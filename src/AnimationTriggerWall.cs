using UnityEngine;

/// <summary>
/// A wall the drill has worn down: its Animator plays the collapse, its colliders stop blocking
/// and being drilled, and the wall goes once the collapse is over.
/// </summary>
public class AnimationTriggerWall : MonoBehaviour
{
	public float collapseTime = 2f;

	public void DestroyWall()
	{
		GetComponent<Animator>().SetTrigger("DestroyWall");
		foreach (Collider c in GetComponentsInChildren<Collider>())
		{
			c.enabled = false;
		}
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Obstacle_StoneMultipleHit, false);
		Destroy(gameObject, collapseTime);
	}
}
