using UnityEngine;

/// <summary>
/// A sound its owner controls itself: ISound.AddSpecialSound sets audioSource, and the owner then
/// changes its volume, pitch or loop and destroys it.
/// </summary>
public class SpecialSounds
{
	public SoundNames sound;
	public AudioSource audioSource;

	public SpecialSounds(SoundNames _sound, AudioSource _audioSource)
	{
		sound = _sound;
		audioSource = _audioSource;
	}
}
