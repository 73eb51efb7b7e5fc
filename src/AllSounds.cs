using UnityEngine;

/// <summary>
/// The sound library on the GameManager object: one clip per SoundNames value, indexed by the name's integer.
/// </summary>
public class AllSounds : MonoBehaviour
{
	public AudioClip[] clips = new AudioClip[System.Enum.GetValues(typeof(SoundNames)).Length];

	public AudioClip GetClip(SoundNames sound)
	{
		return clips[(int)sound];
	}
}
