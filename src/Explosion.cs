using UnityEngine;

/// <summary>
/// Blows up a DynamicObject whose life has run out: fire effect and sound where it stood, and
/// the object goes.
/// </summary>
public class Explosion : MonoBehaviour
{
	public void expl()
	{
		GameObject fire = Instantiate(Resources.Load("Particles/Explosion_Fire")) as GameObject;
		fire.transform.position = transform.position;
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Obstacle_Explosion02, false);
		Destroy(gameObject);
	}
}
